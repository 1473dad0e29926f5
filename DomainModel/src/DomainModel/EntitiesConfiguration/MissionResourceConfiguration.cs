/*
 * Configures MissionResource: three flags defaulting to false in the database, a link to its
 * resource type that is cleared on delete, a uniqueness rule per mission, and indexes for
 * soft-delete and organogram-area queries.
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

			builder.Property(u => u.IsGroupingResource).HasDefaultValue(false);
			builder.Property(u => u.IsGroupLeadingResource).HasDefaultValue(false);
			builder.Property(u => u.IsOrganogramAreaLeadingResource).HasDefaultValue(false);

			// A resource may appear in a mission only once among rows without a DeleteDate;
			// soft-deleted rows may repeat the pair.
			builder.HasIndex(x => new { x.ResourceId, x.MissionId })
				.IsUnique()
				.HasFilter("DeleteDate IS NULL");

			builder.HasOne(m => m.ResourceType)
				.WithMany()
				.HasForeignKey(m => m.ResourceTypeId)
				.OnDelete(DeleteBehavior.SetNull);
				
			builder.HasIndex(n => n.DeleteDate);

			builder.HasIndex(n => new { n.DeleteDate, n.ResourceId });
			builder.HasIndex(n => new { n.DeleteDate, n.ResourceMissionStatusEnum, n.ResourceWorkingStatusEnum });

			// The included columns let queries by OrganogramAreaId read these counts and flags
			// from the index alone.
			SqlServerIndexBuilderExtensions.IncludeProperties(builder.HasIndex(n => n.OrganogramAreaId), n => new
			{
				n.Name,
				n.ActualGroupLeaderCount,
				n.ActualStaffCount,
				n.ActualResourceLeaderCount,
				n.ResourceId,
				n.IsOrganogramAreaLeadingResource 
			});
		}
	}
}
