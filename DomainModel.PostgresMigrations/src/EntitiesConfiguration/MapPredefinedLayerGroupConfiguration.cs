/*
 * Requires each predefined layer group name to be unique within its site. No filter applies, so
 * every stored row takes part in the check.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using DomainModel.Entitites;

namespace DomainModel.EntitiesConfiguration
{
    public class MapPredefinedLayerGroupConfiguration : IEntityTypeConfiguration<MapPredefinedLayerGroup>
    {
        public void Configure(EntityTypeBuilder<MapPredefinedLayerGroup> builder)
        {
            builder.HasIndex(e => new { e.Name, e.SiteId })
                .IsUnique();
        }
    }
}
