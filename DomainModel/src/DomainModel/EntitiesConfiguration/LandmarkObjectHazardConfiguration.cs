/*
 * Declares a one-to-one link between LandmarkObjectHazard and LandmarkObject.
 */
using DomainModel.Entitites;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DomainModel.EntitiesConfiguration
{
    public class LandmarkObjectHazardConfiguration :
    IEntityTypeConfiguration<LandmarkObjectHazard>
    {
        public void Configure(EntityTypeBuilder<LandmarkObjectHazard> builder)
        {
            // Entity Framework Core infers the dependent side and its key from the entity classes.
            builder
            .HasOne(x => x.LandmarkObject)
            .WithOne(x => x.LandmarkObjectHazard);
        }
    }
}
