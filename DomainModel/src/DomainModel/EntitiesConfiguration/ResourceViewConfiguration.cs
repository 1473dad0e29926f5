/*
 * Stores ResourceView's FMSStatuses collection in a single column through a value converter, and
 * sets a matching comparer so change tracking can see edits to the collection.
 */
using Common.Enums.EntityEnums;
using DomainModel.Entitites;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DomainModel.EntitiesConfiguration
{
    public class ResourceViewConfiguration : IEntityTypeConfiguration<ResourceView>
    {
        public void Configure(EntityTypeBuilder<ResourceView> builder)
        {
            var converter = new EnumCollectionJsonValueConverter<FMSResourceStatusEnum>();

            // Without this comparer, EF would compare the collection by reference, and items added
            // to or removed from the same list would not be saved.
            var comparer = new CollectionValueComparer<FMSResourceStatusEnum>();

            builder.Property(e => e.FMSStatuses)
                   .HasConversion(converter)
                   .Metadata.SetValueComparer(comparer);
        }
    }
}
