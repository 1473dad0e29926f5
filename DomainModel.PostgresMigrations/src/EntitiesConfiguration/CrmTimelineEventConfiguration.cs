/*
 * Places CrmTimelineEvent under a Mission with cascade delete, and links its Tasks with Restrict.
 * Deleting a mission removes its events, but the delete is refused while any of those events still
 * has tasks.
 */
using DomainModel.Entitites;
using DomainModel.Entitites.Crm;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DomainModel.EntitiesConfiguration
{
    public class CrmTimelineEventConfiguration : IEntityTypeConfiguration<CrmTimelineEvent>
    {
        public void Configure(EntityTypeBuilder<CrmTimelineEvent> builder)
        {
            builder.HasOne(q => q.Mission).WithMany(q => q.TimelineEvents).HasForeignKey(q => q.MissionId).OnDelete(DeleteBehavior.Cascade);

            builder.HasMany(q => q.Tasks).WithOne(q => q.CrmTimelineEvent).HasForeignKey(q => q.CrmTimelineEventId).OnDelete(DeleteBehavior.Restrict);
        }
    }
}
