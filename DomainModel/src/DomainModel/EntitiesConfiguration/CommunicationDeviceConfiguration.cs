/*
 * The unique index on MonitoringId and SiteId together lets a monitoring id repeat across sites
 * but not within one.
 */
using DomainModel.Entitites;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DomainModel.EntitiesConfiguration;

public class CommunicationDeviceConfiguration : IEntityTypeConfiguration<CommunicationDevice>
{
    public void Configure(EntityTypeBuilder<CommunicationDevice> builder)
    {
        builder.HasIndex(m => new { m.MonitoringId, m.SiteId}).IsUnique();
    }
}
