/*
 * Allows one static map position per mission resource, map and site combination through a unique
 * index.
 */
using DomainModel.Entitites;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DomainModel.EntitiesConfiguration
{
    public class MissionResourceStaticMapPositionConfiguration : IEntityTypeConfiguration<MissionResourceStaticMapPosition>
    {
        public void Configure(EntityTypeBuilder<MissionResourceStaticMapPosition> builder)
        {
            builder.HasIndex(x => new { x.MissionResourceId, x.MapId, x.SiteId }).IsUnique();
        }
    }
}
