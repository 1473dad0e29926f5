/*
 * Points each order item at a predefined material, with no reverse collection. Restrict prevents
 * deleting a material that any order item still references.
 */
using DomainModel.Entitites;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DomainModel.EntitiesConfiguration
{
    public class ExternalOrderItemConfiguration : IEntityTypeConfiguration<ExternalOrderItem>
    {
        public void Configure(EntityTypeBuilder<ExternalOrderItem> builder)
        {
            builder.HasOne(i => i.PredefinedMaterial)
                .WithMany()
                .HasForeignKey(i => i.PredefinedMaterialId)
                .OnDelete(DeleteBehavior.Restrict);
        }
    }
}
