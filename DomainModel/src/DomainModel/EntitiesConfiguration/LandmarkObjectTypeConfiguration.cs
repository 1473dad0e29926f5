/*
 * Requires each LandmarkObjectType name to be unique within its site.
 */
using DomainModel.Entitites;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DomainModel.EntitiesConfiguration
{
    public class LandmarkObjectTypeConfiguration : IEntityTypeConfiguration<LandmarkObjectType>
    {
        public void Configure(EntityTypeBuilder<LandmarkObjectType> builder)
        {
            // The filter limits the check to rows with a null DeleteDate, so a row whose
            // DeleteDate is set frees its name.
            builder.HasIndex(e => new
            {
                e.Name,
                e.SiteId
            })
            .HasFilter("DeleteDate IS NULL")
            .IsUnique();
        }
    }
}
