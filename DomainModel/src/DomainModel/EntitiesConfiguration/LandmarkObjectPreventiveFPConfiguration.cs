/*
 * Declares a one-to-one link between LandmarkObjectPreventiveFP and LandmarkObject.
 */
using DomainModel.Entitites;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DomainModel.EntitiesConfiguration
{
    public class LandmarkObjectPreventiveFPConfiguration :
    IEntityTypeConfiguration<LandmarkObjectPreventiveFP>
    {
        public void Configure(EntityTypeBuilder<LandmarkObjectPreventiveFP> builder)
        {
            // No foreign key is named, so Entity Framework Core infers the dependent side and its
            // key property from the entity classes.
            builder
            .HasOne(x => x.LandmarkObject)
            .WithOne(x => x.LandmarkObjectPreventiveFP);
        }
    }
}
