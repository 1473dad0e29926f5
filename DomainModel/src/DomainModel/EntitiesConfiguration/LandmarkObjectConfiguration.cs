/*
 * Sets indexes on LandmarkObject, two of them unique only among rows that are not soft deleted,
 * and keeps ObjectAutoId from being written on updates.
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
            // A name can be reused within a site once the older row has a DeleteDate.
            builder.HasIndex(e => new { e.Name, e.SiteId }).IsUnique().HasFilter("DeleteDate IS NULL");
            // Rows with a null ObjectId fall outside the filter, so any number of them may share a
            // site.
            builder.HasIndex(e => new { e.ObjectId, e.SiteId }).IsUnique().HasFilter("DeleteDate IS NULL AND ObjectId IS NOT NULL");
            builder.Property(x => x.ObjectAutoId).Metadata.SetAfterSaveBehavior(PropertySaveBehavior.Ignore);
            builder.HasIndex(n => n.LandmarkObjectTypeId);
            builder.HasIndex(n => n.Name);
        }
    }
}
