using DomainModel.Entitites;
using DomainServices.Contracts.Administration.VideoStreamUrls;

namespace DomainServices.Interfaces.Synchronization.Creators;

public interface IVideoStreamUrlSynchronizationEventCreator : ISynchronizationGlobalGenericEventCreator<VideoStreamUrl, VideoStreamUrlContract>
{
}
