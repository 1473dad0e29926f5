/*
 * Configures Mission: a database-computed IsActive flag, a per-site unique external key, the
 * parent and child mission hierarchy, cascading shift schedules, and indexes for lookups filtered
 * on soft delete.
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
            // SQL Server computes IsActive from the row, so the value the application sets is not
            // saved; for example IsLocked = 0 with DeleteDate set yields 0, and only an unlocked,
            // undeleted mission yields 1.
            builder.Property(m => m.IsActive).HasComputedColumnSql("CAST(CASE WHEN IsLocked = 0 AND DeleteDate IS NULL THEN 1 ELSE 0 END AS BIT)");

            builder.HasIndex(x => new { x.SiteId, x.ExternalId })
                .IsUnique()
                .HasFilter("ExternalId != ''");

            builder.HasMany(m => m.ChildMissions)
                .WithOne(m => m.ParentMission)
                .HasForeignKey(m => m.ParentMissionId);
            
            // Deleting a mission deletes its CRM shift schedules.
            builder.HasMany(x => x.CrmShiftSchedules)
                .WithOne(x => x.Mission)
                .HasForeignKey(x => x.MissionId)
                .OnDelete(DeleteBehavior.Cascade);

            SqlServerIndexBuilderExtensions.IncludeProperties(builder.HasIndex(n => n.IsElsTakenover), n => new {n.EndDate,n.DeleteDate,n.LockDate});
            builder.HasIndex(n => new { n.DeleteDate, n.IsElsTakenover });
            builder.HasIndex(n => new { n.DeleteDate, n.IsElsBeingDeleted });
            builder.HasIndex(n => new { n.DeleteDate, n.IsActive });
            builder.HasIndex(n => new { n.StartDate});
        }
    }
}
