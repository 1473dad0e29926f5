/*
 * Stores every map buffered event subclass in one table and uses TargetCategory to tell which
 * subclass each row holds.
 */
using Common.Enums.EntityEnums;
using DomainModel.Entitites.Maps;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DomainModel.EntitiesConfiguration
{
    public class MapBufferedEventBaseConfiguration : IEntityTypeConfiguration<MapBufferedEventBase>
    {
        public void Configure(EntityTypeBuilder<MapBufferedEventBase> builder)
        {
            // On reading, each MapEventCategory value selects one subclass. On saving, the
            // subclass writes its value into TargetCategory.
            builder.HasDiscriminator(m => m.TargetCategory)
                .HasValue<MapBufferedEvent>(MapEventCategory.Map)
                .HasValue<MapLayerBufferedEvent>(MapEventCategory.MapLayer)
                .HasValue<MapElementBufferedEvent>(MapEventCategory.MapElement)
                .HasValue<MapLinkedMapBufferedEvent>(MapEventCategory.MapLinkedMap);
        }
    }
}
