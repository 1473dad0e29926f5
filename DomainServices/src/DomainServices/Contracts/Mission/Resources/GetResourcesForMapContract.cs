/*
 * Wraps the resource markers shown on the map.
 */
using DomainServices.Contracts.MapObjects.Resources;

namespace DomainServices.Contracts.Mission.Resources;

public class GetResourcesForMapContract
{
    public IEnumerable<GetResourceMarkerContract> Resources { get; set; }
}
