/*
 * Resource types must be unique by type, service type and site, and also by site and non-empty
 * ExternalId.
 */
using DomainModel.Entitites;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DomainModel.EntitiesConfiguration;

public class ResourceTypeConfiguration : IEntityTypeConfiguration<ResourceType>
{
    public void Configure(EntityTypeBuilder<ResourceType> builder)
    {
        builder.HasIndex(u => new {u.Type, u.ServiceType, u.SiteId})
            .IsUnique();

        builder.HasIndex(x => new { x.SiteId, x.ExternalId }).IsUnique()
            .HasFilter("ExternalId != ''");
    }
}
