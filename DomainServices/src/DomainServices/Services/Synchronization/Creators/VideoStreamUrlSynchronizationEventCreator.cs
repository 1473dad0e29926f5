using Common.Enums.EntityEnums;
using DomainModel.Entitites;
using DomainModel.Enums;
using DomainServices.Contracts.Administration.VideoStreamUrls;
using DomainServices.Interfaces.Synchronization.Creators;
using Framework.DataAccess.DataContext.Repositories;

namespace DomainServices.Services.Synchronization.Creators;

/// <summary>
/// Tvorba notifikací pro synchronizaci video streamů.
/// </summary>
internal class VideoStreamUrlSynchronizationEventCreator(IRepository<VideoStreamUrl> repository) : AdministrativeEntityGenericSynchronizationEventCreator<VideoStreamUrl, VideoStreamUrlContract>(repository, SynchronizationCreatorOrderEnum.Administration_VideoStreamUrl, SynchronizationEventCategory.VideoStreamUrl, SynchronizationEventType.VideoStreamUrl_Edit), IVideoStreamUrlSynchronizationEventCreator
{
}
