/*
 * Makes material names unique and links predefined materials to their request history entries.
 */
using DomainModel.Entitites;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DomainModel.EntitiesConfiguration;

public class PredefinedMaterialConfiguration : IEntityTypeConfiguration<PredefinedMaterial>
{
    public void Configure(EntityTypeBuilder<PredefinedMaterial> builder)
    {
        builder.HasIndex(p => p.Name).IsUnique();

        // SetNull keeps history rows when their predefined material is deleted and clears their
        // PredefinedMaterialId instead.
        builder
            .HasMany(pm => pm.MaterialRequestHistories)
            .WithOne(mrh => mrh.PredefinedMaterial)
            .HasForeignKey(mrh => mrh.PredefinedMaterialId)
            .OnDelete(DeleteBehavior.SetNull);
    }
}
