/*
 * Pairs each LandmarkObjectHazard with at most one LandmarkObject and the reverse. The dependent
 * side and foreign key are left for EF Core's conventions to choose.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using DomainModel.Entitites;

namespace DomainModel.EntitiesConfiguration
{
    public class LandmarkObjectHazardConfiguration : IEntityTypeConfiguration<LandmarkObjectHazard>
    {
        public void Configure(EntityTypeBuilder<LandmarkObjectHazard> builder)
        {
            builder.HasOne(x => x.LandmarkObject)
                 .WithOne(x => x.LandmarkObjectHazard);
        }
    }
}
