/*
 * Plain data holder linking a mapping name to a resource name, a telemetry id and an optional
 * resource id.
 */
using DomainModel.Entitites;

namespace DomainServices.Contracts.Administration.Resources;

public class AwareMappingContract
{
    public Guid Id { get; set; }

    public string Name { get; set; }

    public string ResourceName { get; set; }

    public string TelemetryId { get; set; }
    
    public Guid? ResourceId { get; set; }
}
