/*
 * Configures synchronization of message subtypes. The constructor passes the subtype repository,
 * the subtype slot in the creator ordering, the event category and the create event type to the
 * generic administrative base class. That base class builds every event, since this class adds no
 * other members.
 */
using Common.Enums.EntityEnums;
using DomainModel.Entitites.Messages;
using DomainModel.Enums;
using DomainServices.Contracts.Administration.MessageSubTypes;
using DomainServices.Interfaces.Synchronization.Creators;
using Framework.DataAccess.DataContext.Repositories;

namespace DomainServices.Services.Synchronization.Creators
{
    internal class MessageSubTypeSynchronizationEventCreator : AdministrativeEntityGenericSynchronizationEventCreator<MessageSubType, MessageSubTypeFormInputContract>, IMessageSubTypeSynchronizationEventCreator
    {
        /// <summary>
        /// MessageSubTypeSynchronizationEventCreator constructor
        /// </summary>
        public MessageSubTypeSynchronizationEventCreator(IRepository<MessageSubType> repository)
            : base(repository, SynchronizationCreatorOrderEnum.Administration_MessageSubType, SynchronizationEventCategory.MessageSubType, SynchronizationEventType.MessageSubType_Create)
        { }
    }
}
