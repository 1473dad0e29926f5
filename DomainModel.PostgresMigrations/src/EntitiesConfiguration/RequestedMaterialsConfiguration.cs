/*
 * Sets the delete rules for the requested-materials lines of a material request.
 */
using DomainModel.Entitites;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DomainModel.EntitiesConfiguration;

public class RequestedMaterialsConfiguration : IEntityTypeConfiguration<RequestedMaterials>
{
    public void Configure(EntityTypeBuilder<RequestedMaterials> builder)
    {
        // Cascade means deleting a material request also deletes its requested-materials lines.
        builder.HasOne(rm => rm.MaterialRequest)
            .WithMany(mr => mr.RequestedMaterials)
            .HasForeignKey(rm => rm.MaterialRequestId)
            .OnDelete(DeleteBehavior.Cascade);

        // Restrict makes deleting a predefined material fail while any requested line uses it.
        builder.HasOne(rm => rm.PredefinedMaterial)
            .WithMany(pm => pm.RequestedMaterials)
            .HasForeignKey(rm => rm.PredefinedMaterialId)
            .OnDelete(DeleteBehavior.Restrict);

        // This configures the relationship that OrderedMaterialConfiguration also maps. Cascade
        // here means deleting a requested-materials line deletes the ordered materials under it.
        builder.HasMany(rm => rm.OrderedMaterials)
            .WithOne(om => om.RequestedMaterials)
            .HasForeignKey(om => om.RequestedMaterialsId)
            .OnDelete(DeleteBehavior.Cascade);
    }
}
