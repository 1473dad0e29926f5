/*
 * Sets false as the database default for four Resource flags and links each Resource to at most
 * one AwareMapping. Resources are indexed by site and ExternalId, and by DeleteDate together with
 * other columns.
 */
using DomainModel.Entitites;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DomainModel.EntitiesConfiguration;

public class ResourceConfiguration : IEntityTypeConfiguration<Resource>
{
    public void Configure(EntityTypeBuilder<Resource> builder)
    {
        // EF leaves a bool at its CLR default of false out of the insert, so the database default
        // of false fills the column instead.
        builder.Property(u => u.IsOwnResource)
               .HasDefaultValue(false);

        builder.Property(u => u.IsExternal)
               .HasDefaultValue(false);

        builder.Property(u => u.IsGroupingResource)
               .HasDefaultValue(false);

        builder.Property(u => u.IsGroupLeadingResource)
               .HasDefaultValue(false);

        // The foreign key lives on AwareMapping. Deleting a resource clears the mapping's
        // ResourceId and keeps the mapping row.
        builder.HasOne(x => x.AwareMapping)
                .WithOne(x => x.Resource)
                .HasForeignKey<AwareMapping>(x => x.ResourceId)
                .OnDelete(DeleteBehavior.SetNull);

        // Only rows with a non-empty ExternalId, a null DeleteDate and IsSingleMissionResource = 0
        // are checked. For example, two deleted resources, or a single-mission resource and a
        // regular one, may share an ExternalId on the same site.
        builder.HasIndex(x => new { x.SiteId, x.ExternalId, x.DeleteDate })
            .IsUnique()
            .HasFilter("ExternalId != '' AND ExternalId IS NOT NULL AND DeleteDate IS NULL AND IsSingleMissionResource = 0");

        // These indexes all begin with DeleteDate, so they fit queries that filter on DeleteDate
        // and then on the second column.
        builder.HasIndex(n => new { n.DeleteDate, n.IsSingleMissionResource, n.IsActive, n.IsGroupingResource });
        builder.HasIndex(n => new { n.DeleteDate, n.ExternalId });
        builder.HasIndex(n => new { n.DeleteDate, n.TelemetryId });
        builder.HasIndex(n => new { n.DeleteDate, n.ServiceType });
    }
}
