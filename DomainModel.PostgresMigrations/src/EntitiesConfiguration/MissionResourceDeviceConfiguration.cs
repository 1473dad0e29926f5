/*
 * Ties devices to a mission resource and indexes MonitoringId for lookups.
 */
using DomainModel.Entitites;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DomainModel.EntitiesConfiguration
{
    public class MissionResourceDeviceConfiguration : IEntityTypeConfiguration<MissionResourceDevice>
    {
        public void Configure(EntityTypeBuilder<MissionResourceDevice> builder)
        {
            // Cascade means deleting a mission resource also deletes its devices.
            builder.HasOne(mrd => mrd.Resource)
                    .WithMany(r => r.MissionResourceDevices)
                    .HasForeignKey(mrd => mrd.MissionResourceId)
                    .OnDelete(DeleteBehavior.Cascade);
            builder.HasIndex(n => n.MonitoringId);
        }
    }
}
