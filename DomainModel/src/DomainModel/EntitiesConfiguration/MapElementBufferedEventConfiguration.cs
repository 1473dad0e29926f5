/*
 * Pins MapElementBufferedEvent.TargetId to a column named exactly TargetId.
 */
using DomainModel.Entitites.Maps;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DomainModel.EntitiesConfiguration
{
    public class MapElementBufferedEventConfiguration : IEntityTypeConfiguration<MapElementBufferedEvent>
    {
        public void Configure(EntityTypeBuilder<MapElementBufferedEvent> builder)
        {
            // In the shared event table, sibling subclasses that set the same column name use one
            // TargetId column. The layer and linked-map events do the same.
            builder.Property(m => m.TargetId).HasColumnName(nameof(MapElementBufferedEvent.TargetId));
        }
    }
}
