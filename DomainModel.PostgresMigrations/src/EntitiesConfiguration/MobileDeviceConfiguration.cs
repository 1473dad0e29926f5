/*
 * Makes IMEI and UDID each unique within a site, so the same device id may appear under different
 * sites; non-empty external ids are unique per site too.
 */
using DomainModel.Entitites;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DomainModel.EntitiesConfiguration
{
    public class MobileDeviceConfiguration : IEntityTypeConfiguration<MobileDevice>
    {
        public void Configure(EntityTypeBuilder<MobileDevice> builder)
        {
            builder.HasIndex(d => new { d.Imei, d.SiteId }).IsUnique();
            builder.HasIndex(d => new { d.Udid, d.SiteId }).IsUnique();
            builder.HasIndex(x => new { x.SiteId, x.ExternalId }).HasFilter("\"ExternalId\" <> ''").IsUnique();
        }
    }
}
