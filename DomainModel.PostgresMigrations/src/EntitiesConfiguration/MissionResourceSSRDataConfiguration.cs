/*
 * Configures SSR data: at most one row per mission resource, with its results kept in a separate
 * child table.
 */
using DomainModel.Entitites;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DomainModel.EntitiesConfiguration
{
    public class MissionResourceSSRDataConfiguration : IEntityTypeConfiguration<MissionResourceSSRData>
    {
        public void Configure(EntityTypeBuilder<MissionResourceSSRData> builder)
        {
            // Results point at their owning SSR data row through MissionResourceSSRDataId.
            builder.HasMany(x => x.Results).WithOne(x => x.MissionResourceSSRData).HasForeignKey(x => x.MissionResourceSSRDataId).OnDelete(DeleteBehavior.Restrict);
            // Likewise, a mission resource that has SSR data cannot be deleted first.
            builder.HasOne(x => x.MissionResource).WithOne(x => x.MissionResourceSSRData).OnDelete(DeleteBehavior.Restrict);
            // The unique index enforces the one-to-one link at the database level.
            builder.HasIndex(x => new { x.MissionResourceId }).IsUnique();
        }
    }
}
