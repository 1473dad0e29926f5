/*
 * Makes VideoStreamUrl names unique per site, and external ids unique per site only among rows
 * whose ExternalId is neither empty nor NULL.
 */
using DomainModel.Entitites;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DomainModel.EntitiesConfiguration
{
    public class VideoStreamUrlConfiguration : IEntityTypeConfiguration<VideoStreamUrl>
    {
        public void Configure(EntityTypeBuilder<VideoStreamUrl> builder)
        {
            builder.HasIndex(x => new { x.SiteId, x.ExternalId}).IsUnique().HasFilter("\"ExternalId\" <> ''");
            builder.HasIndex(d => new { d.Name, d.SiteId }).IsUnique();
        }
    }
}
