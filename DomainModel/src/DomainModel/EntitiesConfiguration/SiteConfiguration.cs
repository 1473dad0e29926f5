/*
 * Site codes and names must be unique. The filtered unique index on IsSystem covers only rows
 * where it is 1, so at most one system site can exist while any number of other sites may.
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

        builder.HasIndex(x => x.IsSystem)
            .IsUnique()
            .HasFilter("IsSystem = 1");
    }
}
