/*
 * Configures the MissionResource table: defaults for three flags, a soft-delete-aware uniqueness
 * rule, the resource type link, and indexes for status and deletion queries.
 */
using DomainModel.Entitites;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;


namespace DomainModel.EntitiesConfiguration
{
    public class MissionResourceConfiguration : IEntityTypeConfiguration<MissionResource>
    {
        public void Configure(EntityTypeBuilder<MissionResource> builder)
        {
            // Rows inserted without these flags get false from the database.
            builder.Property(u => u.IsGroupingResource).HasDefaultValue(false);
            builder.Property(u => u.IsGroupLeadingResource).HasDefaultValue(false);
            builder.Property(u => u.IsOrganogramAreaLeadingResource).HasDefaultValue(false);

            
            // Only rows with no DeleteDate are indexed: resource 5 may sit twice in mission 9 if
            // one row is soft-deleted, but two live rows are rejected.
            builder.HasIndex(x => new { x.ResourceId, x.MissionId }).HasFilter("\"DeleteDate\" IS NULL").IsUnique();
            // Deleting a resource type clears ResourceTypeId on the rows that use it rather than
            // deleting them.
            builder.HasOne(m => m.ResourceType).WithMany().HasForeignKey(m => m.ResourceTypeId).OnDelete(DeleteBehavior.SetNull);

            builder.HasIndex(n => n.DeleteDate);
            builder.HasIndex(n => new { n.DeleteDate, n.ResourceId });
            builder.HasIndex(n => new { n.DeleteDate, n.ResourceMissionStatusEnum, n.ResourceWorkingStatusEnum });
            builder.HasIndex(n => n.OrganogramAreaId);
        }
    }
}
