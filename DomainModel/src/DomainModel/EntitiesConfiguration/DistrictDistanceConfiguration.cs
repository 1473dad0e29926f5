/*
 * Stores one distance row for each ordered pair of districts, with two references back to
 * District.
 */
using DomainModel.Entitites;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DomainModel.EntitiesConfiguration
{
    public class DistrictDistanceConfiguration : IEntityTypeConfiguration<DistrictDistance>
    {
        public void Configure(EntityTypeBuilder<DistrictDistance> builder)
        {
            // With the composite key, (A, B) and (B, A) are separate rows, and each pair appears
            // at most once.
            builder
                .HasKey(x => new { x.DistrictOneId, x.DistrictTwoId });

            // Restrict on both references means a district cannot be deleted while any distance
            // row names it on either side.
            builder.HasOne(x=> x.DistrictOne).WithMany(x=> x.DistrictDistances).OnDelete(DeleteBehavior.Restrict);
            builder.HasOne(x=> x.DistrictTwo).WithMany(x=> x.DistrictDistances2).OnDelete(DeleteBehavior.Restrict);
        }
    }
}
