/*
 * Makes site codes and names unique and allows at most one system site.
 */
using DomainModel.Entitites;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DomainModel.EntitiesConfiguration;

public class SiteConfiguration : IEntityTypeConfiguration<Site>
{
    public void Configure(EntityTypeBuilder<Site> builder)
    {
        builder.HasIndex(x => x.Code).IsUnique();
        builder.HasIndex(x => x.Name).IsUnique();

        // The filter indexes only rows where IsSystem is true, so a second system site fails. Any
        // number of sites with IsSystem false are allowed.
        builder.HasIndex(x => x.IsSystem)
            .HasFilter("\"IsSystem\" = true")
            .IsUnique();
    }
}
