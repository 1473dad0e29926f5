/*
 * Makes each MapPredefinedLayerGroup name unique within its site.
 */
using DomainModel.Entitites;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DomainModel.EntitiesConfiguration
{
    public class MapPredefinedLayerGroupConfiguration : IEntityTypeConfiguration<MapPredefinedLayerGroup>
    {
        public void Configure(EntityTypeBuilder<MapPredefinedLayerGroup> builder)
        {
            // No filter is applied, so every existing row with the same Name and SiteId blocks a
            // new one, whatever its other values.
            builder.HasIndex(e => new
            {
                e.Name,
                e.SiteId
            })
            .IsUnique();
        }
    }
}
