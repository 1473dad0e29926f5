using Dto.Missions;
using DomainServices.Interfaces.HostedServices;

namespace Interfaces.Missions;

/// <summary>
/// Holds the work items of the expired mission share cleanup job.
/// </summary>
public interface IMissionEndShareContainer : IJobItemsContainer<MissionEndShareDto>
{
}
