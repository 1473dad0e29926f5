/*
 * Sets up a one-to-one relation between LandmarkObjectPreventiveFP and LandmarkObject. EF Core
 * infers which side holds the foreign key from the entities' properties.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using DomainModel.Entitites;

namespace DomainModel.EntitiesConfiguration
{
    public class LandmarkObjectPreventiveFPConfiguration : IEntityTypeConfiguration<LandmarkObjectPreventiveFP>
    {
        public void Configure(EntityTypeBuilder<LandmarkObjectPreventiveFP> builder)
        {
            builder.HasOne(x => x.LandmarkObject)
                .WithOne(x => x.LandmarkObjectPreventiveFP);
        }
    }
}
