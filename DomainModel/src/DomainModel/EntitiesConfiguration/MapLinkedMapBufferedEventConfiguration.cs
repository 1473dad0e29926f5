/*
 * Pins MapLinkedMapBufferedEvent.TargetId to a column named exactly TargetId.
 */
using DomainModel.Entitites.Maps;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DomainModel.EntitiesConfiguration
{
    public class MapLinkedMapBufferedEventConfiguration : IEntityTypeConfiguration<MapLinkedMapBufferedEvent>
    {
        public void Configure(EntityTypeBuilder<MapLinkedMapBufferedEvent> builder)
        {
            // Using the same name as the sibling event subclasses makes them share one TargetId
            // column in the shared table.
            builder.Property(m => m.TargetId).HasColumnName(nameof(MapLinkedMapBufferedEvent.TargetId));
        }
    }
}
