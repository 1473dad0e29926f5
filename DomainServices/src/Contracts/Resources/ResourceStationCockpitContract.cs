/*
 * Groups resource markers for one station, named after the first marker's station, and maps each
 * marker to a contract with empty telemetry.
 */
using Contracts.Mission.Resources;
using DomainModel.Entitites;

namespace Contracts.Resources;

using DomainServices.Contracts.MapObjects.Resources;
using DomainServices.Dto.Resources;

public class ResourceStationCockpitContract
{
    public string Name { get; set; }
    public List<GetResourceMarkerContract> Resources { get; set; } = [];

    public ResourceStationCockpitContract(List<ResourceMarkerDto> resources)
    {
        // A null or empty list leaves Name null and Resources as the empty default list.
        if (resources?.Count > 0)
        {
            Name = resources[0].Station;
            Resources = resources.Select(r => new GetResourceMarkerContract(r, new ResourceTelemetryContract(), default)).ToList();
        }
    }
}
