/*
 * Stores stock as one row per material per landmark object.
 */
using DomainModel.Entitites;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DomainModel.EntitiesConfiguration;

public class StockConfiguration : IEntityTypeConfiguration<Stock>
{
    public void Configure(EntityTypeBuilder<Stock> builder)
    {
        // The composite key means the same material appears only once in the stock of each
        // landmark object.
        builder.HasKey(s => new { s.LandmarkObjectId, s.PredefinedMaterialId });

        // Cascade removes the stock rows of a landmark object when that object is deleted.
        builder.HasOne(s => s.LandmarkObject)
            .WithMany(lo => lo.StockItems)
            .HasForeignKey(s => s.LandmarkObjectId)
            .OnDelete(DeleteBehavior.Cascade);

        // No OnDelete is given here, so conventions decide what deleting a predefined material
        // does to stock.
        builder.HasOne(s => s.PredefinedMaterial)
            .WithMany(pm => pm.StockItems)
            .HasForeignKey(s => s.PredefinedMaterialId);
    }
}
