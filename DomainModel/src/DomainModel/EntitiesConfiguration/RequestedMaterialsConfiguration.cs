/*
 * Ties RequestedMaterials to its material request and predefined material, and to the
 * OrderedMaterials that point back at it, with a delete rule for each link.
 */
using DomainModel.Entitites;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DomainModel.EntitiesConfiguration
{
    public class RequestedMaterialsConfiguration : IEntityTypeConfiguration<RequestedMaterials>
    {
        public void Configure(EntityTypeBuilder<RequestedMaterials> builder)
        {
            // Deleting a material request deletes its requested materials.
            builder.HasOne(rm => rm.MaterialRequest)
                .WithMany(mr => mr.RequestedMaterials)
                .HasForeignKey(rm => rm.MaterialRequestId)
                .OnDelete(DeleteBehavior.Cascade);

            builder.HasOne(rm => rm.PredefinedMaterial)
                .WithMany(pm => pm.RequestedMaterials)
                .HasForeignKey(rm => rm.PredefinedMaterialId)
                .OnDelete(DeleteBehavior.Restrict);

            // OrderedMaterialConfiguration sets the same link; this side adds cascade, so deleting
            // a RequestedMaterials row deletes its ordered materials.
            builder.HasMany(rm => rm.OrderedMaterials)
              .WithOne(om => om.RequestedMaterials)
              .HasForeignKey(om => om.RequestedMaterialsId)
              .OnDelete(DeleteBehavior.Cascade);
        }
    }
}
