/*
 * Adds a unique index over (MissionId, SiteId) to SynchronizationClientMission, allowing one row
 * per mission and site pair; saving a duplicate pair fails.
 */
using DomainModel.Entitites;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DomainModel.EntitiesConfiguration
{
    public class SynchronizationClientMissionConfiguration : IEntityTypeConfiguration<SynchronizationClientMission>
    {
        public void Configure(EntityTypeBuilder<SynchronizationClientMission> builder)
        {
            builder.HasIndex(e => new { e.MissionId, e.SiteId }).IsUnique();
        }
    }
}
