/*
 * Adds rules for radio channels that stop duplicate external ids and names within one site.
 */
using DomainModel.Entitites;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DomainModel.EntitiesConfiguration;

public class RadioChannelConfiguration : IEntityTypeConfiguration<RadioChannel>
{
    public void Configure(EntityTypeBuilder<RadioChannel> builder)
    {
        // The filter only skips empty ExternalId values. Two channels in one site with ExternalId
        // "A" conflict.
        builder.HasIndex(m => new { m.SiteId, m.ExternalId })
            .IsUnique()
            .HasFilter("\"ExternalId\" <> ''");

        // This index has no filter, so names must be unique per site.
        builder.HasIndex(m => new { m.SiteId, m.Name })
            .IsUnique();
    }
}
