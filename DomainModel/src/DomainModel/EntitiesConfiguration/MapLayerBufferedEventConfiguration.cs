/*
 * Pins MapLayerBufferedEvent.TargetId to a column named exactly TargetId.
 */
using DomainModel.Entitites.Maps;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DomainModel.EntitiesConfiguration
{
    public class MapLayerBufferedEventConfiguration : IEntityTypeConfiguration<MapLayerBufferedEvent>
    {
        public void Configure(EntityTypeBuilder<MapLayerBufferedEvent> builder)
        {
            // Setting the same name as the sibling event subclasses makes them share one TargetId
            // column in the shared table.
            builder.Property(m => m.TargetId).HasColumnName(nameof(MapLayerBufferedEvent.TargetId));
        }
    }
}
