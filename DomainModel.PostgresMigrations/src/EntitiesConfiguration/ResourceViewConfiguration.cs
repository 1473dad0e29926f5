/*
 * Maps the FMSStatuses collection of a resource view to a single stored value.
 */
using Common.Enums.EntityEnums;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using DomainModel.Entitites;

namespace DomainModel.EntitiesConfiguration;

public class ResourceViewConfiguration: IEntityTypeConfiguration<ResourceView>
{
    public void Configure(EntityTypeBuilder<ResourceView> builder)
    {
        // The converter turns the enum collection into a provider value on write and back on read.
        var convertToProviderValueConverter = new EnumCollectionJsonValueConverter<FMSResourceStatusEnum>();
        // Without a custom comparer, EF Core compares converted mutable values by reference, so
        // changes made inside the collection could go unsaved.
        var valueComparer = new CollectionValueComparer<FMSResourceStatusEnum>();

        // SetValueComparer is applied to the property metadata because the fluent chain returns
        // the property builder.
        builder.Property(e => e.FMSStatuses)
            .HasConversion(convertToProviderValueConverter)
            .Metadata.SetValueComparer(valueComparer);
    }
}
