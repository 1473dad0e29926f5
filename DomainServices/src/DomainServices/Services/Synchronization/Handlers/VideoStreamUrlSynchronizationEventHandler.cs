/*
 * Wires video stream URLs into the generic administrative synchronization event handler. The video
 * stream URL contract is used for both create and edit events, and a list of ids for delete-many,
 * so no handling code lives in this class.
 */
using Framework.DataAccess.DataContext.Repositories;
using DomainServices.Contracts.Administration.VideoStreamUrls;
using DomainServices.Contracts.Common;
using DomainServices.Interfaces.Synchronization.Handlers;
using Common.Enums.EntityEnums;
using DomainServices.Interfaces.Administration.VideoStreamUrls;
using Common.Logging;
using DomainModel.Entitites;

namespace DomainServices.Services.Synchronization.Handlers;

public class VideoStreamUrlSynchronizationEventHandler : AdministrativeEntityBaseSynchronizationEventHandler<
    VideoStreamUrlContract, VideoStreamUrlContract, ListIdsContract, VideoStreamUrl>, ISynchronizationEventHandler
{
    /// <summary>
    /// Gives the base the VideoStreamUrl category and its create, edit and delete-many event types.
    /// The injected service, repository, logger and scope provider are reordered to fit the base
    /// signature.
    /// </summary>
    public VideoStreamUrlSynchronizationEventHandler(IVideoStreamUrlService synchronizationEntityService,
        IRepository<VideoStreamUrl> repository, ILogger logger,
        ISynchronizationHandlerScopeProvider synchronizationHandlerScopeProvider)
        : base(logger, synchronizationEntityService,
            repository,
            SynchronizationEventCategory.VideoStreamUrl,
            SynchronizationEventType.VideoStreamUrl_Create,
            SynchronizationEventType.VideoStreamUrl_Edit,
            SynchronizationEventType.VideoStreamUrl_DeleteMany,
            synchronizationHandlerScopeProvider)
    {

    }
}
