/*
 * A unique index on TelemetryId means that inserting a second AwareMapping with the same
 * TelemetryId fails at the database.
 */
using DomainModel.Entitites;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DomainModel.EntitiesConfiguration
{
    public class AwareMappingConfiguration : IEntityTypeConfiguration<AwareMapping>
    {
        public void Configure(EntityTypeBuilder<AwareMapping> builder)
        {
            builder.HasIndex(x => x.TelemetryId).IsUnique();
        }
    }
}
