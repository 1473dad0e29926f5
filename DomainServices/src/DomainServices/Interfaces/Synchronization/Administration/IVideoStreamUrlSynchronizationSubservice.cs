using DomainModel.Entitites;
using DomainServices.Contracts.Administration.VideoStreamUrls;

namespace DomainServices.Interfaces.Synchronization.Administration;

public interface IVideoStreamUrlSynchronizationSubservice : IAdministrativeEntitySynchronizationSubservice<VideoStreamUrl, VideoStreamUrlContract, VideoStreamUrlContract, DomainServices.Contracts.Common.ListIdsContract>
{
}
