/*
 * TelemetryId must be unique across the whole table, not only within one site.
 */
using DomainModel.Entitites;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DomainModel.EntitiesConfiguration;

public class ResourceTelemetryDataConfiguration : IEntityTypeConfiguration<ResourceTelemetryData>
{
    public void Configure(EntityTypeBuilder<ResourceTelemetryData> builder)
    {
        builder.HasIndex(x => x.TelemetryId).IsUnique();
    }
}
