/*
 * Indexes MapStreamLayerFeature for uniqueness and for queries scoped to a mission.
 */
using DomainModel.Entitites.Maps;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DomainModel.EntitiesConfiguration
{
    public class MapStreamLayerFeatureConfiguration : IEntityTypeConfiguration<MapStreamLayerFeature>
    {
        public void Configure(EntityTypeBuilder<MapStreamLayerFeature> builder)
        {
            builder.HasIndex(e => new
            {
                e.Id,
                e.ExternalId
            })
            .IsUnique();

            // MissionId leads the column order, so the index serves filters on MissionId alone or
            // on MissionId with DateDeleted.
            builder.HasIndex(n => new { n.MissionId, n.DateDeleted });
        }
    }
}
