/*
 * Keeps department station names, abbreviations and non-empty external ids unique within each
 * site, using three indexes.
 */
using Common.Extensions;
using DomainModel.Entitites;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DomainModel.EntitiesConfiguration
{
    public class DepartmentStationConfiguration : IEntityTypeConfiguration<DepartmentStation>
    {
        public void Configure(EntityTypeBuilder<DepartmentStation> builder)
        {
            builder.HasIndex(m => new { m.Name, m.SiteId }).IsUnique();
            builder.HasIndex(m => new { m.Abbreviation, m.SiteId }).IsUnique();
            // Empty ExternalId values fall outside the filter, so many stations in a site may
            // leave it blank.
            builder
            .HasIndex(x => new { x.SiteId, x.ExternalId })
            .IsUnique().HasFilter("ExternalId != ''");

        }
    }
}
