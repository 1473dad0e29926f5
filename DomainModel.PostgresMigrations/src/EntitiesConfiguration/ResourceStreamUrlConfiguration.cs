/*
 * Keeps resource stream urls unique by external id within a site, ignoring empty ids.
 */
using DomainModel.Entitites;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DomainModel.EntitiesConfiguration;

public class ResourceStreamUrlConfiguration : IEntityTypeConfiguration<ResourceStreamUrl>
{
    public void Configure(EntityTypeBuilder<ResourceStreamUrl> builder)
    {
        // ExternalId comes first in the key. Rows with '' are left out of the index and may
        // repeat.
        builder.HasIndex(x => new {x.ExternalId, x.SiteId})
            .HasFilter("\"ExternalId\" <> ''")
            .IsUnique();
    }
}
