/*
 * A non-empty ExternalId may appear at most once per site, and empty values are left out of the
 * check.
 */
using DomainModel.Entitites;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DomainModel.EntitiesConfiguration;

public class ResourceStreamUrlConfiguration : IEntityTypeConfiguration<ResourceStreamUrl>
{
    public void Configure(EntityTypeBuilder<ResourceStreamUrl> builder)
    {
        builder.HasIndex(x => new { x.ExternalId, x.SiteId })
            .IsUnique()
            .HasFilter("ExternalId != ''");
    }
}
