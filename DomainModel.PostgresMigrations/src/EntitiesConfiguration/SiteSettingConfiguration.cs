/*
 * Declares that each setting key can appear only once per site.
 */
using DomainModel.Entitites;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DomainModel.EntitiesConfiguration;

public class SiteSettingConfiguration : IEntityTypeConfiguration<SiteSetting>
{
    public void Configure(EntityTypeBuilder<SiteSetting> builder)
    {
        // The same key can exist on different sites.
        builder.HasIndex(e => new { e.Key, e.SiteId }).IsUnique();
    }
}
