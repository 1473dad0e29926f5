/*
 * Makes MonitoringId unique within a site, so two CommunicationDevice rows may share a
 * MonitoringId only when their SiteId differs.
 */
using DomainModel.Entitites;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DomainModel.EntitiesConfiguration
{
    public class CommunicationDeviceConfiguration : IEntityTypeConfiguration<CommunicationDevice>
    {
        public void Configure(EntityTypeBuilder<CommunicationDevice> builder)
        {
            builder.HasIndex(m => new
            {
                m.MonitoringId,
                m.SiteId
            })
             .IsUnique(true);
        }
    }
}
