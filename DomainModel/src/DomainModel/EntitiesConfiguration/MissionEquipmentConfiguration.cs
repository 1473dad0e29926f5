/*
 * Maps MissionEquipment as a join entity with its own Id key, linking each row to one Mission and
 * one Equipment so each side reaches the other through its MissionEquipment collection.
 */
using DomainModel.Entitites;
using Entitites;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DomainModel.EntitiesConfiguration
{
    public class MissionEquipmentConfiguration : IEntityTypeConfiguration<MissionEquipment>
    {
        public void Configure(EntityTypeBuilder<MissionEquipment> builder)
        {
            builder.HasKey(bc => bc.Id);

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
