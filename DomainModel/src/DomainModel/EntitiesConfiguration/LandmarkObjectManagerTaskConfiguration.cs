/*
 * Has the database generate LandmarkObjectManagerTask.Number as an identity column and keeps
 * updates from writing it.
 */
using DomainModel.Entitites;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DomainModel.EntitiesConfiguration
{
    public class LandmarkObjectManagerTaskConfiguration :
        IEntityTypeConfiguration<LandmarkObjectManagerTask>
    {
        public void Configure(EntityTypeBuilder<LandmarkObjectManagerTask> builder)
        {
            builder.Property(x => x.Number).UseIdentityColumn();
            // With Ignore, an edit to Number on an entity that is already saved is dropped from
            // the update without an error.
            builder.Property(x => x.Number).Metadata.SetAfterSaveBehavior(PropertySaveBehavior.Ignore);
        }
    }
}
