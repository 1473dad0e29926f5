/*
 * Indexes Map rows by mission and keeps names unique within each mission.
 */
using DomainModel.Entitites.Maps;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DomainModel.EntitiesConfiguration
{
    public class MapConfiguration : IEntityTypeConfiguration<Map>
    {
        public void Configure(EntityTypeBuilder<Map> builder)
        {
            // The columns are named by string, and uniqueness covers only rows whose DeleteDate is
            // null.
            builder.HasIndex(new[] { "MissionId", "Name" })
            .HasFilter("DeleteDate IS NULL")
            .IsUnique();

            builder.HasIndex(n => n.MissionId);
        }
    }
}
