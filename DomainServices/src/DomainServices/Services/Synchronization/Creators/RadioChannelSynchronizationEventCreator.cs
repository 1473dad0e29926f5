/*
 * Configures the generic administrative creator for radio channels, with the radio channel order,
 * category and edit event type, and with the radio channel form contract as payload. No include
 * paths are passed, so that base parameter keeps its default.
 */
using Common.Enums.EntityEnums;
using DomainModel.Entitites;
using DomainServices.Contracts.Administration.RadioChannels;
using DomainServices.Interfaces.Synchronization.Creators;
using Framework.DataAccess.DataContext.Repositories;
using SynchronizationCreatorOrderEnum = DomainModel.Enums.SynchronizationCreatorOrderEnum;

namespace DomainServices.Services.Synchronization.Creators;

class RadioChannelSynchronizationEventCreator : AdministrativeEntityGenericSynchronizationEventCreator<RadioChannel, RadioChannelFormInputContract>, IRadioChannelSynchronizationEventCreator
{
    public RadioChannelSynchronizationEventCreator(IRepository<RadioChannel> repository)
        : base(repository, SynchronizationCreatorOrderEnum.Administration_RadioChannel, SynchronizationEventCategory.RadioChannel, SynchronizationEventType.RadioChannel_Edit)
    { }
}
