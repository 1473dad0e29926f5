/*
 * Links each ExternalOrderItem to a predefined material through PredefinedMaterialId, with no
 * collection back on the material. Restrict makes deleting a material fail while any item still
 * points to it.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using DomainModel.Entitites;

namespace DomainModel.EntitiesConfiguration
{
    public class ExternalOrderItemConfiguration : IEntityTypeConfiguration<ExternalOrderItem>
    {
        public void Configure(EntityTypeBuilder<ExternalOrderItem> builder)
        {
            builder
                .HasOne(i => i.PredefinedMaterial)
                .WithMany()
                .HasForeignKey(i => i.PredefinedMaterialId)
                .OnDelete(DeleteBehavior.Restrict);
        }
    }
}
