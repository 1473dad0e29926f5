/*
 * Sets up the Entity Framework Core model for LandmarkObject with two filtered unique indexes per
 * site, a save rule for ObjectAutoId, and lookup indexes.
 */
using DomainModel.Entitites;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DomainModel.EntitiesConfiguration
{
    public class LandmarkObjectConfiguration : IEntityTypeConfiguration<LandmarkObject>
    {
        public void Configure(EntityTypeBuilder<LandmarkObject> builder)
        {
            // Name must be unique within a SiteId only among rows whose DeleteDate is null.
            builder.HasIndex(e => new
            {
                e.Name,
                e.SiteId
            })
            .HasFilter("DeleteDate IS NULL")
            .IsUnique();


            // Rows with a null ObjectId are left out, so many of them may share a site.
            builder.HasIndex(e => new
            {
                e.ObjectId,
                e.SiteId
            })
            .HasFilter("DeleteDate IS NULL AND ObjectId IS NOT NULL")
            .IsUnique();

            // After insert, changes to ObjectAutoId are left out of updates.
            builder.Property(x => x.ObjectAutoId).Metadata.SetAfterSaveBehavior(PropertySaveBehavior.Ignore);
            builder.HasIndex(n => n.LandmarkObjectTypeId);
            builder.HasIndex(n => n.Name);
        }
    }


}
