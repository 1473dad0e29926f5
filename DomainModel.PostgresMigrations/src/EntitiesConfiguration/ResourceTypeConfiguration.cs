/*
 * Adds uniqueness rules for resource types, both by type and by external id.
 */
using DomainModel.Entitites;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DomainModel.EntitiesConfiguration;

public class ResourceTypeConfiguration : IEntityTypeConfiguration<ResourceType>
{
    public void Configure(EntityTypeBuilder<ResourceType> builder)
    {
        // A type name may repeat only when the service type or the site differs.
        builder.HasIndex(u => new {u.Type, u.ServiceType, u.SiteId}).IsUnique();
        // Empty ExternalId values fall outside this filtered index, so only non-empty ids must be
        // unique per site.
        builder.HasIndex(x => new { x.SiteId, x.ExternalId })
            .IsUnique()
            .HasFilter("\"ExternalId\" <> ''");
    }
}
