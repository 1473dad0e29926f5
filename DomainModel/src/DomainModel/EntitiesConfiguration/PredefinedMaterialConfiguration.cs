/*
 * Makes predefined material names unique. Deleting a predefined material sets PredefinedMaterialId
 * to null in its request history rows, and the rows themselves are kept.
 */
using DomainModel.Entitites;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DomainModel.EntitiesConfiguration
{
    public class PredefinedMaterialConfiguration : IEntityTypeConfiguration<PredefinedMaterial>
    {
        public void Configure(EntityTypeBuilder<PredefinedMaterial> builder)
        {
            builder.HasIndex(p => p.Name)
                .IsUnique();

            // SetNull only works if MaterialRequestHistory.PredefinedMaterialId is nullable.
            builder.HasMany(pm => pm.MaterialRequestHistories)
                .WithOne(mrh => mrh.PredefinedMaterial)
                .HasForeignKey(mrh => mrh.PredefinedMaterialId)
                .OnDelete(DeleteBehavior.SetNull);
        }
    }
}
