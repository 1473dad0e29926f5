/*
 * Maps RequestedMaterials between its material request and its ordered materials.
 */
using DomainModel.Entitites;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DomainModel.EntitiesConfiguration;

public class RequestedMaterialsConfiguration : IEntityTypeConfiguration<RequestedMaterials>
{
    public void Configure(EntityTypeBuilder<RequestedMaterials> builder)
    {
        // Deleting a MaterialRequest also deletes all of its RequestedMaterials rows.
        builder.HasOne(rm => rm.MaterialRequest)
            .WithMany(mr => mr.RequestedMaterials)
            .HasForeignKey(rm => rm.MaterialRequestId)
            .OnDelete(DeleteBehavior.Cascade);

        // A predefined material cannot be deleted while any requested materials still refer to it.
        builder.HasOne(rm => rm.PredefinedMaterial)
            .WithMany(pm => pm.RequestedMaterials)
            .HasForeignKey(rm => rm.PredefinedMaterialId)
            .OnDelete(DeleteBehavior.Restrict);

        // Deleting a RequestedMaterials row also deletes every OrderedMaterial that points to it
        // through RequestedMaterialsId.
        builder.HasMany(rm => rm.OrderedMaterials)
            .WithOne(om => om.RequestedMaterials)
            .HasForeignKey(om => om.RequestedMaterialsId)
            .OnDelete(DeleteBehavior.Cascade);
    }
}
