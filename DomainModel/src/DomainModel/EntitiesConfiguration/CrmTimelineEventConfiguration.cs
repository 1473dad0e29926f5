/*
 * Attaches timeline events to a mission and links tasks to each event, with different delete rules
 * for the two links.
 */
using DomainModel.Entitites;
using DomainModel.Entitites.Crm;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DomainModel.EntitiesConfiguration;

public class CrmTimelineEventConfiguration : IEntityTypeConfiguration<CrmTimelineEvent>
{
    public void Configure(EntityTypeBuilder<CrmTimelineEvent> builder)
    {
        // Deleting a mission deletes its timeline events.
        builder
            .HasOne(q => q.Mission)
            .WithMany(q => q.TimelineEvents)
            .HasForeignKey(q => q.MissionId)
            .OnDelete(DeleteBehavior.Cascade);

        // Restrict blocks deleting an event while tasks still point at it. A mission delete that
        // cascades into an event with tasks is blocked as well.
        builder
            .HasMany(q => q.Tasks)
            .WithOne(q => q.CrmTimelineEvent)
            .HasForeignKey(q => q.CrmTimelineEventId)
            .OnDelete(DeleteBehavior.Restrict);
    }
}
