/*
 * Maps the join entity between a mission's equipment link and a mission resource, so equipment can
 * be assigned to resources within a mission.
 */
using DomainModel.Entitites;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DomainModel.EntitiesConfiguration
{
    public class MissionEquipmentResourceConfiguration : IEntityTypeConfiguration<global::Entitites.MissionEquipmentResource>
    {
        public void Configure(EntityTypeBuilder<global::Entitites.MissionEquipmentResource> builder)
        {
            // Each row has its own Id key, not the composite of its two foreign keys.
            builder.HasKey(bc => bc.Id);

            builder.HasOne(bc => bc.MissionEquipment)
                .WithMany(b => b.MissionEquipmentResources)
                .HasForeignKey(bc => bc.MissionEquipmentId);

            builder.HasOne(bc => bc.MissionResource)
                .WithMany(c => c.MissionEquipmentResources)
                .HasForeignKey(bc => bc.MissionResourceId);
        }
    }
}
