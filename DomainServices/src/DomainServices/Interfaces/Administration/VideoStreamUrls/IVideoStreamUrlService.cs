using DomainServices.Contracts.Administration.VideoStreamUrls;
using DomainServices.Contracts.Common;
using DomainServices.Interfaces.Synchronization.Administration;

namespace DomainServices.Interfaces.Administration.VideoStreamUrls;

/// <summary>
/// Video stream urls are synchronized administrative entities, added, edited and deleted through
/// one contract.
/// </summary>
public interface IVideoStreamUrlService : ISynchronizedAdministrativeEntityService<VideoStreamUrlContract, VideoStreamUrlContract, ListIdsContract>
{
}
