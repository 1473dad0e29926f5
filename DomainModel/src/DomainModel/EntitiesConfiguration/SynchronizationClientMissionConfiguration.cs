/*
 * Keeps one synchronization client mission row per mission and site through a unique database
 * index.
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
            // Inserting a second row with the same MissionId and SiteId is rejected by the
            // database.
            builder.HasIndex(e => new { e.MissionId, e.SiteId }).IsUnique(true);
        }
    }
}
