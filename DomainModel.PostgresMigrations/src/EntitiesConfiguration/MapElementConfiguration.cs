/*
 * Makes each ClientId unique within a site across map elements, so the same client id may repeat
 * only in different sites.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using DomainModel.Entitites;
using DomainModel.Entitites.Maps;

namespace DomainModel.EntitiesConfiguration
{
    public class MapElementConfiguration: IEntityTypeConfiguration<MapElement>
    {
        public void Configure(EntityTypeBuilder<MapElement> builder)
        {
            builder.HasIndex(e => new { e.ClientId, e.SiteId })
                .IsUnique();
        }
    }
}
