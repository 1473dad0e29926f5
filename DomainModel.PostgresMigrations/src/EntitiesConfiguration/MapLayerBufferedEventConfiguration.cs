/*
 * Names the TargetId column of MapLayerBufferedEvent explicitly, so it shares the TargetId column
 * with the other event subclasses in their common table.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using DomainModel.Entitites.Maps;

namespace DomainModel.EntitiesConfiguration
{
    public class MapLayerBufferedEventConfiguration : IEntityTypeConfiguration<MapLayerBufferedEvent>
    {
        public void Configure(EntityTypeBuilder<MapLayerBufferedEvent> builder)
        {
            builder.Property(m => m.TargetId).HasColumnName("TargetId");
        }
    }
}
