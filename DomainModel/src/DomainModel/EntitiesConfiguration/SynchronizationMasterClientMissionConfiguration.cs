/*
 * Indexes synchronization master client missions: one unique key per mission, site and client,
 * plus lookups by publish date.
 */
using DomainModel.Entitites;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DomainModel.EntitiesConfiguration
{
    public class SynchronizationMasterClientMissionConfiguration : IEntityTypeConfiguration<SynchronizationMasterClientMission>
    {

        public void Configure(EntityTypeBuilder<SynchronizationMasterClientMission> builder)
        {
            // A mission on a site is tracked at most once for each synchronization client.
            builder.HasIndex(e => new { e.MissionId, e.SiteId, e.SynchronizationClientId }).IsUnique(true);
            builder.HasIndex(e => e.LastPublishedDate);

            // Leads with client and flag, so one client's rows marked for synchronizing can be
            // found and ranged by LastPublishedDate from this index.
            builder.HasIndex(n => new { n.SynchronizationClientId, n.ShouldSynchronize, n.LastPublishedDate });
        }
    }
}
