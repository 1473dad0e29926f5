/*
 * Models MapLinkedMap as a directed link between two maps. MapId is listed in that map's
 * LinksToMaps, and ElementsMapId is listed in the other map's LinksFromMaps.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using DomainModel.Entitites;
using DomainModel.Entitites.Maps;

namespace DomainModel.EntitiesConfiguration
{
    public class MapLinkedMapConfiguration: IEntityTypeConfiguration<MapLinkedMap>
    {
        public void Configure(EntityTypeBuilder<MapLinkedMap> builder)
        {
            // Allows one link per ordered pair. Adding (A, B) twice fails, but (A, B) and (B, A)
            // may both exist.
            builder.HasIndex("MapId", "ElementsMapId")
                            .IsUnique();

            // Restrict on both keys blocks deleting a map that still appears on either side of a
            // link.
            builder.HasOne(m => m.Map)
                .WithMany(m => m.LinksToMaps)
                .HasForeignKey(m => m.MapId)
                .OnDelete(DeleteBehavior.Restrict);

            builder.HasOne(m => m.ElementsMap)
           .WithMany(m => m.LinksFromMaps)
           .HasForeignKey(m => m.ElementsMapId)
           .OnDelete(DeleteBehavior.Restrict);
        }
    }
}
