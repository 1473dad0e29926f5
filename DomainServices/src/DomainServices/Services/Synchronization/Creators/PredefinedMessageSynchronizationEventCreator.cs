/*
 * Configures the generic administrative creator for predefined messages, with the predefined
 * message order, category and edit event type, and with the predefined message form contract as
 * payload. No include paths are passed, so that base parameter keeps its default.
 */
using Common.Enums.EntityEnums;
using DomainModel.Entitites;
using DomainServices.Contracts.Administration.PredefinedMessages;
using DomainServices.Interfaces.Synchronization.Creators;
using Framework.DataAccess.DataContext.Repositories;
using SynchronizationCreatorOrderEnum = DomainModel.Enums.SynchronizationCreatorOrderEnum;


namespace DomainServices.Services.Synchronization.Creators;

class PredefinedMessageSynchronizationEventCreator : AdministrativeEntityGenericSynchronizationEventCreator<PredefinedMessage, FormPredefinedMessageInputContract>, IPredefinedMessageSynchronizationEventCreator
{
    public PredefinedMessageSynchronizationEventCreator(IRepository<PredefinedMessage> repository)
        : base(repository, SynchronizationCreatorOrderEnum.Administration_PredefinedMessage, SynchronizationEventCategory.PredefinedMessage, SynchronizationEventType.PredefinedMessage_Edit)
    { }
}
