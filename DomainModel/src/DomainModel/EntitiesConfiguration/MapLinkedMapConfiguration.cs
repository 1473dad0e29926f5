/*
 * Models MapLinkedMap as a directed link between two Map rows and allows one link for each ordered
 * MapId and ElementsMapId pair.
 */
using DomainModel.Entitites.Maps;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DomainModel.EntitiesConfiguration
{
    public class MapLinkedMapConfiguration : IEntityTypeConfiguration<MapLinkedMap>
    {
        public void Configure(EntityTypeBuilder<MapLinkedMap> builder)
        {
            builder.HasIndex(new[] { "MapId", "ElementsMapId" })
            .IsUnique();

            // Restrict blocks deleting a Map that still has links in LinksToMaps.
            builder.HasOne(m => m.Map)
           .WithMany(m => m.LinksToMaps)
           .HasForeignKey(m => m.MapId)
           .OnDelete(DeleteBehavior.Restrict);

            // Restrict also blocks deleting a Map that other maps reference as ElementsMap.
            builder.HasOne(m => m.ElementsMap)
            .WithMany(m => m.LinksFromMaps)
            .HasForeignKey(m => m.ElementsMapId)
            .OnDelete(DeleteBehavior.Restrict);
        }
    }
}
