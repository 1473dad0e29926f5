/*
 * Configures LandmarkObjectEquipment as a row joining one special equipment item to one landmark
 * object. Each side exposes these rows through its own collection.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using DomainModel.Entitites;
using DomainModel.Entitites.Messages;

namespace DomainModel.EntitiesConfiguration
{
    public class LandmarkObjectEquipmentConfiguration : IEntityTypeConfiguration<LandmarkObjectEquipment>
    {
        public void Configure(EntityTypeBuilder<LandmarkObjectEquipment> builder)
        {
            // Neither relationship sets OnDelete, so EF Core's default for each foreign key
            // applies when a principal is deleted.
            builder.HasOne(loe => loe.SpecialEquipment)
                .WithMany(se=>se.LandmarkObjectEquipment)
                .HasForeignKey(se=>se.SpecialEquipmentId);

            builder.HasOne(loe => loe.LandmarkObject)
                .WithMany(lo => lo.LandmarkObjectEquipments)
                .HasForeignKey(lo => lo.LandmarkObjectId);
        }
    }
}
