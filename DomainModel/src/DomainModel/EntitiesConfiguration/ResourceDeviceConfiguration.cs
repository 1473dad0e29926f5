/*
 * Each MonitoringId may appear at most once per site.
 */
using DomainModel.Entitites;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DomainModel.EntitiesConfiguration;

public class ResourceDeviceConfiguration : IEntityTypeConfiguration<ResourceDevice>
{
    public void Configure(EntityTypeBuilder<ResourceDevice> builder)
    {
        builder.HasIndex(d => new { d.MonitoringId, d.SiteId }).IsUnique();
    }
}
