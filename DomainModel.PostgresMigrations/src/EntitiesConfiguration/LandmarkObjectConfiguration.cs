/*
 * Sets up the indexes and save rules for LandmarkObject. It adds two partial unique indexes per
 * site that skip soft-deleted rows, plus plain lookup indexes.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using DomainModel.Entitites;

namespace DomainModel.EntitiesConfiguration
{
    public class LandmarkObjectConfiguration : IEntityTypeConfiguration<LandmarkObject>
    {
        public void Configure(EntityTypeBuilder<LandmarkObject> builder)
        {
            // Only rows with a null DeleteDate count. So two live objects named A in site 1 fail,
            // but one soft-deleted A and one live A pass.
            builder.HasIndex(e => new { e.Name, e.SiteId })
                .IsUnique()
                .HasFilter("\"DeleteDate\" IS NULL");

            // Rows without an ObjectId are left out, so many live objects in one site may lack
            // one.
            builder.HasIndex(e => new { e.ObjectId, e.SiteId })
                .IsUnique()
                .HasFilter("\"DeleteDate\" IS NULL AND \"ObjectId\" IS NOT NULL");

            // Once an entity is saved, changes to ObjectAutoId are left out of later updates.
            builder.Property(x => x.ObjectAutoId)
                .Metadata
                .SetAfterSaveBehavior(PropertySaveBehavior.Ignore);

            builder.HasIndex(n => n.LandmarkObjectTypeId);
    builder.HasIndex(n => n.Name);
        }
    }
}
