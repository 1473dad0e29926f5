/*
 * Maps LandmarkObjectEquipment as the row between SpecialEquipment and LandmarkObject, each of
 * which holds many of these rows.
 */
using DomainModel.Entitites;
using DomainModel.Entitites.Messages;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DomainModel.EntitiesConfiguration
{
    public class LandmarkObjectEquipmentConfiguration : IEntityTypeConfiguration<LandmarkObjectEquipment>
    {
        public void Configure(EntityTypeBuilder<LandmarkObjectEquipment> builder)
        {
            // SpecialEquipmentId on the equipment row is the foreign key to SpecialEquipment.
            builder
            .HasOne(loe => loe.SpecialEquipment)
            .WithMany(se => se.LandmarkObjectEquipment)
            .HasForeignKey(se => se.SpecialEquipmentId);

            // LandmarkObjectId links the row to the LandmarkObject that lists it in
            // LandmarkObjectEquipments.
            builder
            .HasOne(loe => loe.LandmarkObject)
            .WithMany(lo => lo.LandmarkObjectEquipments)
            .HasForeignKey(lo => lo.LandmarkObjectId);
        }
    }
}
