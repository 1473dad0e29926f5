/*
 * Ties each LandmarkObjectEquipmentHistory row to one LandmarkObjectEquipment, which collects
 * these rows in LandmarkObjectEquipmentHistory.
 */
using DomainModel.Entitites;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DomainModel.EntitiesConfiguration
{
    public class LandmarkObjectEquipmentHistoryConfiguration : IEntityTypeConfiguration<LandmarkObjectEquipmentHistory>
    {
        public void Configure(EntityTypeBuilder<LandmarkObjectEquipmentHistory> builder)
        {
            // LandmarkObjectEquipmentId is the foreign key, and Entity Framework Core conventions
            // decide the delete behavior.
            builder
            .HasOne(loe => loe.LandmarkObjectEquipment)
            .WithMany(lo => lo.LandmarkObjectEquipmentHistory)
            .HasForeignKey(lo => lo.LandmarkObjectEquipmentId);
        }
    }
}
