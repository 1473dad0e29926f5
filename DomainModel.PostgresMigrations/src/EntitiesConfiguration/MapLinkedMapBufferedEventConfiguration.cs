/*
 * Points TargetId of MapLinkedMapBufferedEvent at the shared TargetId column, matching the element
 * and layer event subclasses stored in the same table.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using DomainModel.Entitites.Maps;

namespace DomainModel.EntitiesConfiguration
{
    public class MapLinkedMapBufferedEventConfiguration : IEntityTypeConfiguration<MapLinkedMapBufferedEvent>
    {
        public void Configure(EntityTypeBuilder<MapLinkedMapBufferedEvent> builder)
        {
            builder.Property(m => m.TargetId).HasColumnName("TargetId");
        }
    }
}
