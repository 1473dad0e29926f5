using Autofac;
using Common.Enums.EntityEnums;
using Framework.DataAccess.DataContext.Repositories;
using DomainModel.Entitites;
using DomainServices.Contracts.Administration.RadioChannels;
using DomainServices.Interfaces.Synchronization;
using DomainServices.Interfaces.Synchronization.Administration;
using Interfaces.CommonServices;
using Common.Attributes.Dependency;

namespace DomainServices.Services.Synchronization.Administration;

/// <summary>
/// Synchronization subservice for RadioChannel entity.
/// Handles create, update, and delete synchronization events.
/// </summary>
[ServiceDependency(interfaceType: typeof(IRadioChannelSynchronizationSubservice), lifeTime: Lifetime.Singleton)]
public class RadioChannelSynchronizationSubservice
    : AdministrativeEntityBaseSynchronizationSubservice<RadioChannel, RadioChannelFormInputContract, RadioChannelFormInputContract, DomainServices.Contracts.Common.ListIdsContract>,
    IRadioChannelSynchronizationSubservice
{
    #region Constructors

    /// <summary>
    /// The base receives the repository before the emitter, the reverse of this parameter list, so keep
    /// that order when editing. The three event types are for a created channel, an edited channel and
    /// a deletion of several channels. The class is registered as a singleton, so every injected
    /// dependency stays held for the container's lifetime and must be safe to share between callers.
    /// </summary>
    public RadioChannelSynchronizationSubservice(
        DomainServices.Security.Sessions.IUserSessionManager userSessionManager,
        ISynchronizationEventEmitterService synchronizationEventEmitterService,
        IRepository<RadioChannel> repository,
        IEntityPropertiesSetterService entityPropertiesSetterService
    ) : base(
        userSessionManager,
        repository,
        synchronizationEventEmitterService,
        entityPropertiesSetterService,
        SynchronizationEventCategory.RadioChannel,
        SynchronizationEventType.RadioChannel_Create,
        SynchronizationEventType.RadioChannel_Edit,
        SynchronizationEventType.RadioChannel_DeleteMany)
    { }

    #endregion
}
