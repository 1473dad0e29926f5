/*
 * Keeps LandmarkObjectType names unique within a site among rows whose DeleteDate is null, so the
 * name of a soft-deleted type can be taken again.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using DomainModel.Entitites;

namespace DomainModel.EntitiesConfiguration
{
    public class LandmarkObjectTypeConfiguration : IEntityTypeConfiguration<LandmarkObjectType>
    {
        public void Configure(EntityTypeBuilder<LandmarkObjectType> builder)
        {
            builder.HasIndex(e => new { e.Name, e.SiteId })
                .IsUnique()
                .HasFilter("\"DeleteDate\" IS NULL");
        }
    }
}
