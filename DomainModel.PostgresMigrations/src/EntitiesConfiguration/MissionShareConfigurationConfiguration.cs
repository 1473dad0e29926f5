/*
 * Makes non-empty external ids unique per site, and indexes mission and department station
 * together for lookups.
 */
using DomainModel.Entitites;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DomainModel.EntitiesConfiguration
{
    public class MissionShareConfigurationConfiguration : IEntityTypeConfiguration<MissionShareConfiguration>
    {
        public void Configure(EntityTypeBuilder<MissionShareConfiguration> builder)
        {
            builder.HasIndex(x => new { x.SiteId, x.ExternalId }).HasFilter("\"ExternalId\" <> ''").IsUnique();
            builder.HasIndex(n => new { n.MissionId, n.DepartmentStationId });
        }
    }
}
