/*
 * Adds a unique index on Id together with ExternalId, and an index on MissionId then DateDeleted.
 * The second index serves queries that filter by mission and deletion date together.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using DomainModel.Entitites;
using DomainModel.Entitites.Maps;

namespace DomainModel.EntitiesConfiguration
{
    public class MapStreamLayerFeatureConfiguration : IEntityTypeConfiguration<MapStreamLayerFeature>
    {
        public void Configure(EntityTypeBuilder<MapStreamLayerFeature> builder)
        {
            builder.HasIndex(e => new { e.Id, e.ExternalId })
                .IsUnique();

            builder.HasIndex(n => new { n.MissionId, n.DateDeleted });
        }
    }
}
