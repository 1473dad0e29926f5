/*
 * Maps OrderedMaterial's four references to other entities, and each reference gets its own delete
 * rule. Deleting a predefined material or a material request fails while ordered materials still
 * point at it, and the landmark object reference may be left empty.
 */
using DomainModel.Entitites;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DomainModel.EntitiesConfiguration
{
    public class OrderedMaterialConfiguration : IEntityTypeConfiguration<OrderedMaterial>
    {
        public void Configure(EntityTypeBuilder<OrderedMaterial> builder)
        {
            // IsRequired(false) makes LandmarkObjectId a nullable foreign key, so an ordered
            // material can exist without any landmark object.
            builder.HasOne(om => om.LandmarkObject)
                   .WithMany(lo => lo.OrderedMaterials)
                   .HasForeignKey(om => om.LandmarkObjectId)
                   .IsRequired(false);

            // No delete behavior is set here, so EF's convention for this foreign key applies
            // unless the relationship's other side sets one.
            builder.HasOne(o => o.RequestedMaterials)
                .WithMany(r => r.OrderedMaterials)
                .HasForeignKey(o => o.RequestedMaterialsId);

            builder.HasOne(om => om.PredefinedMaterial)
                   .WithMany(pm => pm.OrderedMaterials)
                   .HasForeignKey(om => om.PredefinedMaterialId)
                   .OnDelete(DeleteBehavior.Restrict);

            builder.HasOne(x => x.MaterialRequest)
                .WithMany(mr => mr.OrderedMaterials)
                .HasForeignKey(x => x.MaterialRequestId)
                .OnDelete(DeleteBehavior.Restrict);
        }
    }
}
