/*
 * Stores one DistrictDistance row for each ordered pair of districts, keyed by both ids together,
 * so the pair (A, B) and the pair (B, A) are separate rows.
 */
using System.ComponentModel.Design;
using DomainModel.Entitites;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DomainModel.EntitiesConfiguration
{
    public class DistrictDistanceConfiguration : IEntityTypeConfiguration<DistrictDistance>
    {
        public void Configure(EntityTypeBuilder<DistrictDistance> builder)
        {
            builder.HasKey(x => new
            {
                x.DistrictOneId,
                x.DistrictTwoId
            });

            // District needs two collections because a single navigation can serve only one
            // relationship. Restrict refuses to delete a district that is still named in any
            // distance row.
            builder.HasOne(x => x.DistrictOne).WithMany(x => x.DistrictDistances).OnDelete(DeleteBehavior.Restrict);

            builder.HasOne(x => x.DistrictTwo).WithMany(x => x.DistrictDistances2).OnDelete(DeleteBehavior.Restrict);

        }
    }
}
