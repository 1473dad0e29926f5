/*
 * Declares that the resource colors table holds only one row for each FMS status.
 */
using DomainModel.Entitites;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DomainModel.EntitiesConfiguration;

public class ResourcesFmsColorsConfiguration : IEntityTypeConfiguration<ResourcesFmsColors>
{
    public void Configure(EntityTypeBuilder<ResourcesFmsColors> builder)
    {
        // A second row with an FmsStatus that already exists is rejected by the database.
        builder.HasIndex(x => x.FmsStatus)
            .IsUnique();
    }
}
