/*
 * Requires each map layer's ClientId to be unique within its site and adds a non-unique index on
 * LayerType for lookups by layer type.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using DomainModel.Entitites;
using DomainModel.Entitites.Maps;

namespace DomainModel.EntitiesConfiguration
{
    public class MapLayerConfiguration : IEntityTypeConfiguration<MapLayer>
    {
        public void Configure(EntityTypeBuilder<MapLayer> builder)
        {
            builder.HasIndex(e => new { e.ClientId, e.SiteId })
                .IsUnique();

            builder.HasIndex(n => n.LayerType);

        }
    }
}
