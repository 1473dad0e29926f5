/*
 * Declares two unique indexes for alarm keywords, both scoped to a site.
 */
using DomainModel.Entitites;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DomainModel.EntitiesConfiguration
{
    public class AlarmKeywordConfiguration : IEntityTypeConfiguration<AlarmKeyword>
    {
        public void Configure(EntityTypeBuilder<AlarmKeyword> builder)
        {
            // The filter leaves out rows whose ExternalId is empty, so those rows may repeat
            // within a site.
            builder
                .HasIndex(x => new { x.SiteId, x.ExternalId })
                .IsUnique().HasFilter("ExternalId != ''");
            // Name and Keyword together must be unique within each site.
            builder
                .HasIndex(x => new { x.SiteId, x.Name, x.Keyword }).IsUnique();
        }
    }
}
