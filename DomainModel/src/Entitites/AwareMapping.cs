/*
 * Entity that links a telemetry id, unique across the whole table through the index attribute, to
 * a display name and an optional resource.
 */
using DomainModel.Common.Entities.Abstractions;
using Microsoft.EntityFrameworkCore;

namespace DomainModel.Entitites;

/// <summary>
/// Mapping for AWARE telemetry id
/// </summary>
[Index(nameof(TelemetryId), IsUnique = true)]
public class AwareMapping : SitedEntity
{
    public string Name { get; set; }
    public Guid? ResourceId { get; set; }
    public Resource Resource { get; set; }
    public string TelemetryId { get; set; }
}
