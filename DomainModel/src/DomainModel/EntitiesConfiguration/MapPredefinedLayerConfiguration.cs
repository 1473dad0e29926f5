/*
 * Makes each MapPredefinedLayer name unique within its site.
 */
using DomainModel.Entitites;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DomainModel.EntitiesConfiguration
{
    public class MapPredefinedLayerConfiguration : IEntityTypeConfiguration<MapPredefinedLayer>
    {
        public void Configure(EntityTypeBuilder<MapPredefinedLayer> builder)
        {
            // No DeleteDate filter is applied, so any existing row with the same Name and SiteId
            // blocks a new one.
            builder.HasIndex(e => new
            {
                e.Name,
                e.SiteId
            })
            .IsUnique();
        }
    }
}
