/*
 * Declares that only one telemetry data row may exist for each telemetry id across the whole
 * table.
 */
using DomainModel.Entitites;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DomainModel.EntitiesConfiguration;

public class ResourceTelemetryDataConfiguration : IEntityTypeConfiguration<ResourceTelemetryData>
{
    public void Configure(EntityTypeBuilder<ResourceTelemetryData> builder)
    {
        // This index has no site column or filter, so uniqueness applies across all sites.
        builder.HasIndex(x => x.TelemetryId).IsUnique();
    }
}
