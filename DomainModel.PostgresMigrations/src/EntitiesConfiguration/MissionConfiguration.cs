/*
 * Configures the Mission table: a stored computed IsActive flag, parent and child missions,
 * cascading CRM shift schedules, and indexes for deletion, takeover and start date queries.
 */
using DomainModel.Entitites;
using DomainModel.Entitites.Crm;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DomainModel.EntitiesConfiguration
{
    public class MissionConfiguration : IEntityTypeConfiguration<Mission>
    {
        public void Configure(EntityTypeBuilder<Mission> builder)
        {
            // The database computes and stores IsActive; a locked mission, or one with a
            // DeleteDate, reads false. Values the application assigns are not written.
            builder.Property(m => m.IsActive).HasComputedColumnSql(@"(CASE WHEN ""IsLocked"" = false AND ""DeleteDate"" IS NULL THEN true ELSE false END)", stored: true);
            builder.HasIndex(x => new { x.SiteId, x.ExternalId }).HasFilter("\"ExternalId\" <> ''").IsUnique();

            builder.HasMany(m => m.ChildMissions).WithOne(m => m.ParentMission).HasForeignKey(m => m.ParentMissionId);
            // Deleting a mission also deletes its CRM shift schedules.
            builder.HasMany(x => x.CrmShiftSchedules).WithOne(x => x.Mission).HasForeignKey(x => x.MissionId).OnDelete(DeleteBehavior.Cascade);

            builder.HasIndex(n => n.IsElsTakenover);
            builder.HasIndex(n => new { n.DeleteDate, n.IsElsTakenover});
            builder.HasIndex(n => new { n.DeleteDate, n.IsElsBeingDeleted });
            // This index includes the computed IsActive column.
            builder.HasIndex(n => new { n.DeleteDate, n.IsActive });
            builder.HasIndex(n => new { n.StartDate });
        }
    }
}
