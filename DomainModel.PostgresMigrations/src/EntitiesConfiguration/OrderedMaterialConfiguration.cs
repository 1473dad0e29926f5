/*
 * Maps each ordered material as the many side of four relationships: landmark object,
 * requested-materials line, predefined material and material request.
 */
using DomainModel.Entitites;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DomainModel.EntitiesConfiguration;

public class OrderedMaterialConfiguration : IEntityTypeConfiguration<OrderedMaterial>
{
    public void Configure(EntityTypeBuilder<OrderedMaterial> builder)
    {
        // With no OnDelete given, EF Core conventions set the delete behavior of this foreign key.
        builder.HasOne(om => om.LandmarkObject)
            .WithMany(lo => lo.OrderedMaterials)
            .HasForeignKey(om => om.LandmarkObjectId);

        builder.HasOne(o => o.RequestedMaterials)
            .WithMany(r => r.OrderedMaterials)
            .HasForeignKey(o => o.RequestedMaterialsId);

        // Restrict makes deleting a predefined material fail while any ordered material still
        // points at it.
        builder.HasOne(om => om.PredefinedMaterial)
            .WithMany(pm => pm.OrderedMaterials)
            .HasForeignKey(om => om.PredefinedMaterialId)
            .OnDelete(DeleteBehavior.Restrict);

        // The same Restrict rule applies here, so a material request cannot be deleted while
        // ordered materials reference it.
        builder.HasOne(x => x.MaterialRequest)
            .WithMany(mr => mr.OrderedMaterials)
            .HasForeignKey(x => x.MaterialRequestId)
            .OnDelete(DeleteBehavior.Restrict);
    }
}
