/*
 * Maps Resource for Entity Framework Core: four boolean flags default to false in the database,
 * the one-to-one AwareMapping link keeps its key on AwareMapping, and five indexes are declared.
 */
using DomainModel.Entitites;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DomainModel.EntitiesConfiguration
{
    public class ResourceConfiguration : IEntityTypeConfiguration<Resource>
    {
        public void Configure(EntityTypeBuilder<Resource> builder)
        {
            builder.Property(u => u.IsOwnResource).HasDefaultValue(false);

            builder.Property(u => u.IsExternal).HasDefaultValue(false);

            builder.Property(u => u.IsGroupingResource).HasDefaultValue(false);

            builder.Property(u => u.IsGroupLeadingResource).HasDefaultValue(false);

            // Deleting a Resource leaves its AwareMapping row in place with ResourceId set to
            // null.
            builder.HasOne(x => x.AwareMapping)
                   .WithOne(x => x.Resource)
                   .HasForeignKey<AwareMapping>(x => x.ResourceId)
                   .OnDelete(DeleteBehavior.SetNull);

            // The filter is raw SQL on column names, so SiteId and ExternalId must differ only
            // among undeleted rows with a non-empty ExternalId that are not single-mission
            // resources.
            builder.HasIndex(x => new { x.SiteId, x.ExternalId, x.DeleteDate })
                   .IsUnique()
                   .HasFilter("ExternalId != '' AND ExternalId IS NOT NULL AND DeleteDate IS NULL AND IsSingleMissionResource = 0");

            builder.HasIndex(n => new { n.DeleteDate, n.IsSingleMissionResource, n.IsActive, n.IsGroupingResource });

            builder.HasIndex(n => new { n.DeleteDate, n.ExternalId });

            builder.HasIndex(n => new { n.DeleteDate, n.TelemetryId });

            builder.HasIndex(n => new { n.DeleteDate, n.ServiceType });
        }
    }
}
