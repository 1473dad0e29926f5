/*
 * Sets database defaults for resource flags, links a resource to an optional mapping record, and
 * adds indexes. The main index keeps external ids unique among live shared resources.
 */
using DomainModel.Entitites;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DomainModel.EntitiesConfiguration;

public class ResourceConfiguration : IEntityTypeConfiguration<Resource>
{
    public void Configure(EntityTypeBuilder<Resource> builder)
    {
        // The database fills in false when an insert leaves these columns out.
        builder.Property(u => u.IsOwnResource).HasDefaultValue(false);
        builder.Property(u => u.IsExternal).HasDefaultValue(false);
        builder.Property(u => u.IsGroupingResource).HasDefaultValue(false);
        builder.Property(u => u.IsGroupLeadingResource).HasDefaultValue(false);

        // AwareMapping holds the foreign key. SetNull clears its ResourceId when the resource is
        // deleted and keeps the mapping row.
        builder.HasOne(x => x.AwareMapping)
            .WithOne(x => x.Resource)
            .HasForeignKey<AwareMapping>(x => x.ResourceId)
            .OnDelete(DeleteBehavior.SetNull);

        // The filter means only rows with DeleteDate null are indexed, so DeleteDate adds nothing
        // to uniqueness here. For example, two live resources in one site, both with ExternalId
        // "R1" and IsSingleMissionResource false, conflict. After one is soft-deleted or marked
        // single-mission, the other may reuse "R1".
        builder
            .HasIndex(x => new { x.SiteId, x.ExternalId, x.DeleteDate })
            .IsUnique()
            .HasFilter("\"ExternalId\" <> '' AND \"ExternalId\" IS NOT NULL AND \"DeleteDate\" IS NULL AND \"IsSingleMissionResource\" = false");
        // These indexes all start with DeleteDate, which fits lookups that first filter out
        // soft-deleted rows.
        builder.HasIndex(n => new { n.DeleteDate, n.IsSingleMissionResource, n.IsActive, n.IsGroupingResource });
        builder.HasIndex(n => new { n.DeleteDate, n.ExternalId });
        builder.HasIndex(n => new { n.DeleteDate, n.TelemetryId });
        builder.HasIndex(n => new {n.DeleteDate, n.ServiceType});
    }
}
