/*
 * Indexes MapLayer for a unique ClientId per site and for lookups by LayerType.
 */
using DomainModel.Entitites.Maps;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DomainModel.EntitiesConfiguration
{
    public class MapLayerConfiguration : IEntityTypeConfiguration<MapLayer>
    {
        public void Configure(EntityTypeBuilder<MapLayer> builder)
        {
            // No filter is set, so every row counts toward this uniqueness check.
            builder.HasIndex(e => new
            {
                e.ClientId,
                e.SiteId
            })
            .IsUnique();

            builder.HasIndex(n => n.LayerType);
        }
    }
}
