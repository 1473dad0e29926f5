/*
 * Gives SynchronizationMasterClientMission an index on LastPublishedDate, a unique index allowing
 * one row per mission, site and client, and a composite lookup index.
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
            builder.HasIndex(e => e.LastPublishedDate);
            builder.HasIndex(e => new { e.MissionId, e.SiteId, e.SynchronizationClientId }).IsUnique();
            // Column order matters here: the index serves filters on SynchronizationClientId, then
            // ShouldSynchronize, with LastPublishedDate last for range or ordering.
            builder.HasIndex(n => new
            {
                n.SynchronizationClientId,
                n.ShouldSynchronize,
                n.LastPublishedDate
            });
        }
    }
}
