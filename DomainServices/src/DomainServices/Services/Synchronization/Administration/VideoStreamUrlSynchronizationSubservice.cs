using Autofac;
using Common.Enums.EntityEnums;
using Framework.DataAccess.DataContext.Repositories;
using DomainModel.Entitites;
using DomainServices.Contracts.Administration.VideoStreamUrls;
using DomainServices.Interfaces.Synchronization;
using DomainServices.Interfaces.Synchronization.Administration;
using Interfaces.CommonServices;
using Common.Attributes.Dependency;

namespace DomainServices.Services.Synchronization.Administration;

/// <summary>
/// Synchronization subservice for VideoStreamUrl entity.
/// Handles create, update, and delete synchronization events.
/// </summary>
[ServiceDependency(interfaceType: typeof(IVideoStreamUrlSynchronizationSubservice), lifeTime: Lifetime.Singleton)]
public class VideoStreamUrlSynchronizationSubservice
    : AdministrativeEntityBaseSynchronizationSubservice<VideoStreamUrl, VideoStreamUrlContract, VideoStreamUrlContract, DomainServices.Contracts.Common.ListIdsContract>,
    IVideoStreamUrlSynchronizationSubservice
{
    #region Constructors

    /// <summary>
    /// Video stream entries publish under VideoStreamUrl. Add and update both use
    /// VideoStreamUrlContract and publish VideoStreamUrl_Create or VideoStreamUrl_Edit; deletions
    /// publish VideoStreamUrl_DeleteMany. The base takes the repository before the emitter, the reverse
    /// of the parameter list. Because the class is a singleton, its injected dependencies are held and
    /// shared for the container's lifetime.
    /// </summary>
    public VideoStreamUrlSynchronizationSubservice(
        DomainServices.Security.Sessions.IUserSessionManager userSessionManager,
        ISynchronizationEventEmitterService synchronizationEventEmitterService,
        IRepository<VideoStreamUrl> repository,
        IEntityPropertiesSetterService entityPropertiesSetterService
    ) : base(
        userSessionManager,
        repository,
        synchronizationEventEmitterService,
        entityPropertiesSetterService,
        SynchronizationEventCategory.VideoStreamUrl,
        SynchronizationEventType.VideoStreamUrl_Create,
        SynchronizationEventType.VideoStreamUrl_Edit,
        SynchronizationEventType.VideoStreamUrl_DeleteMany)
    { }

    #endregion
}
