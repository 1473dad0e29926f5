/*
 * Maps the join entity between Mission and Equipment: each row has its own Id key and points at
 * one mission and one piece of equipment.
 */
using DomainModel.Entitites;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DomainModel.EntitiesConfiguration
{
    public class MissionEquipmentConfiguration : IEntityTypeConfiguration<global::Entitites.MissionEquipment>
    {
        public void Configure(EntityTypeBuilder<global::Entitites.MissionEquipment> builder)
        {
            // The key is the row's own Id, not the MissionId and EquipmentId pair.
            builder.HasKey(bc => bc.Id);

            // A mission lists its equipment links through MissionEquipment.
            builder.HasOne(bc => bc.Mission)
                .WithMany(b => b.MissionEquipment)
                .HasForeignKey(bc => bc.MissionId);

            builder.HasOne(bc => bc.Equipment)
                .WithMany(c => c.MissionEquipment)
                .HasForeignKey(bc => bc.EquipmentId);

            builder.HasOne(bc => bc.Equipment)
                .WithMany(c => c.MissionEquipment)
                .HasForeignKey(bc => bc.EquipmentId);
        }
    }
}
