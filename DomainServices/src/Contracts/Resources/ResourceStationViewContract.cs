/*
 * Groups a station's resources from either plain resources or mission resources, converting each
 * with the matching MissionResourceContract constructor.
 */
using Contracts.Mission.Resources;
using DomainModel.Entitites;

namespace Contracts.Resources;

public class ResourceStationViewContract
{
    public string Name { get; set; }
    public List<MissionResourceContract> Resources { get; set; } = [];

    public ResourceStationViewContract(List<Resource> resources)
    {
        // A null or empty list leaves Name null and Resources empty; otherwise Name comes from the
        // first element only.
        if (resources?.Count > 0)
        {
            Name = resources[0].Station;
            Resources = resources.Select(r => new MissionResourceContract(r)).ToList();
        }
    }

    public ResourceStationViewContract(List<MissionResource> resources)
    {
        if (resources?.Count > 0)
        {
            // Reads through Resource, so every mission resource here needs its Resource loaded.
            Name = resources[0].Resource.Station;
            Resources = resources.Select(r => new MissionResourceContract(r)).ToList();
        }
    }
}
