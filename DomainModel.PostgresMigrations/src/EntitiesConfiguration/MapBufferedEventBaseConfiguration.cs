/*
 * Stores every map buffered event subclass in one table, with TargetCategory telling which
 * subclass a row holds. For example, a row with MapEventCategory.MapLayer loads as
 * MapLayerBufferedEvent.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using DomainModel.Entitites;
using DomainModel.Entitites.Maps;
using Common.Enums.EntityEnums;

namespace DomainModel.EntitiesConfiguration
{
    public class MapBufferedEventBaseConfiguration : IEntityTypeConfiguration<MapBufferedEventBase>
    {
        public void Configure(EntityTypeBuilder<MapBufferedEventBase> builder)
        {
            // Rows are read back by these values, so changing one strands rows already stored with
            // the old value.
            builder
            .HasDiscriminator(m => m.TargetCategory)
            .HasValue<MapBufferedEvent>(MapEventCategory.Map)
            .HasValue<MapLayerBufferedEvent>(MapEventCategory.MapLayer)
            .HasValue<MapElementBufferedEvent>(MapEventCategory.MapElement)
            .HasValue<MapLinkedMapBufferedEvent>(MapEventCategory.MapLinkedMap);
        }
    }
}
