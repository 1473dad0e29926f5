/*
 * Keeps each MapElement ClientId unique within its SiteId.
 */
using DomainModel.Entitites.Maps;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DomainModel.EntitiesConfiguration
{
    public class MapElementConfiguration : IEntityTypeConfiguration<MapElement>
    {
        public void Configure(EntityTypeBuilder<MapElement> builder)
        {
            // No filter is set, so every row in the table counts toward this pair's uniqueness.
            builder.HasIndex(e => new
            {
                e.ClientId,
                e.SiteId
            })
            .IsUnique();
        }
    }
}
