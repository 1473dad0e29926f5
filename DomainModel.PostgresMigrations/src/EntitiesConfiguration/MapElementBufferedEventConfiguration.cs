/*
 * Maps MapElementBufferedEvent.TargetId to a column named TargetId, the same name the layer and
 * linked-map events use. The subclasses therefore share one column in the event table.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using DomainModel.Entitites.Maps;

namespace DomainModel.EntitiesConfiguration
{
    public class MapElementBufferedEventConfiguration : IEntityTypeConfiguration<MapElementBufferedEvent>
    {
        public void Configure(EntityTypeBuilder<MapElementBufferedEvent> builder)
        {
            builder.Property(m => m.TargetId).HasColumnName("TargetId");
        }
    }
}
