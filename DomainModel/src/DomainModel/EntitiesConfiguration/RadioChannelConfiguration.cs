/*
 * Radio channels must be unique per site by name, and also by ExternalId when it is non-empty.
 */
using DomainModel.Entitites;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DomainModel.EntitiesConfiguration;

public class RadioChannelConfiguration : IEntityTypeConfiguration<RadioChannel>
{
    public void Configure(EntityTypeBuilder<RadioChannel> builder)
    {
        // Empty ExternalId values fall outside the filter, so a site may hold any number of
        // channels without one.
        builder.HasIndex(x => new { x.SiteId, x.ExternalId }).IsUnique()
            .HasFilter("ExternalId != ''");
        builder.HasIndex(x => new { x.SiteId, x.Name }).IsUnique();
    }
}
