/*
 * Indexes Map by mission. Map names must be unique per mission among rows that are not
 * soft-deleted, and a second index serves lookups by MissionId alone.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using DomainModel.Entitites;
using DomainModel.Entitites.Maps;

namespace DomainModel.EntitiesConfiguration
{
    public class MapConfiguration : IEntityTypeConfiguration<Map>
    {
        public void Configure(EntityTypeBuilder<Map> builder)
        {
            builder.HasIndex("MissionId", "Name")
                .IsUnique()
                .HasFilter("\"DeleteDate\" IS NULL");

            builder.HasIndex(n => n.MissionId);
        }
    }
}
