/*
 * Indexes victims by mission and deletion, and keeps external ids unique within a mission among
 * live rows that have one.
 */
using DomainModel.Entitites;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DomainModel.EntitiesConfiguration
{
    public class VictimConfiguration : IEntityTypeConfiguration<Victim>
    {
        public void Configure(EntityTypeBuilder<Victim> builder)
        {
            // The filter lets many rows have an empty ExternalId, and a row with DeleteDate set
            // does not block a new live row with the same id.
            builder.HasIndex(x => new { x.MissionId, x.ExternalId })
               .IsUnique()
               .HasFilter("ExternalId != '' AND DeleteDate IS NULL");

            builder.HasIndex(n => n.MissionId);
            builder.HasIndex(n => new { n.DeleteDate, n.MissionId });
        }
    }
}
