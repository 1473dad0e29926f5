/*
 * Ties each LandmarkObjectEquipmentHistory row to one LandmarkObjectEquipment through
 * LandmarkObjectEquipmentId and lists the rows in that equipment's history collection. Delete
 * behavior is left to EF Core's default.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using DomainModel.Entitites;
using DomainModel.Entitites.Messages;

namespace DomainModel.EntitiesConfiguration
{
    public class LandmarkObjectEquipmentHistoryConfiguration : IEntityTypeConfiguration<LandmarkObjectEquipmentHistory>
    {
        public void Configure(EntityTypeBuilder<LandmarkObjectEquipmentHistory> builder)
        {
            builder.HasOne(loe => loe.LandmarkObjectEquipment)
                .WithMany(lo => lo.LandmarkObjectEquipmentHistory)
                .HasForeignKey(lo => lo.LandmarkObjectEquipmentId);
        }
    }
}
