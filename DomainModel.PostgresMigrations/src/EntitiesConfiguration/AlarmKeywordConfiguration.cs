/*
 * Gives AlarmKeyword two unique indexes that are both scoped to a site.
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
            // The filter leaves out rows whose ExternalId is empty or null, so site 1 may hold
            // many keywords with '' but only one with 'A7'.
            builder.HasIndex(x =>
                new
                {
                    x.SiteId,
                    x.ExternalId
                }).IsUnique().HasFilter("\"ExternalId\" <> ''");
            // A site may hold a given Name and Keyword pair only once.
            builder.HasIndex(x => new { x.SiteId, x.Name, x.Keyword }).IsUnique();
        }
    }
}
