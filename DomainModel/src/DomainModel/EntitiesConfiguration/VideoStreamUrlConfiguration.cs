/*
 * Indexes video stream urls so external ids and names are each unique within a site.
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
            // Rows with an empty ExternalId are outside the index; a null ExternalId makes the
            // filter test unknown, so those rows are left out too.
            builder.HasIndex(x => new { x.SiteId, x.ExternalId })
                .IsUnique()
                .HasFilter("ExternalId != ''");

            builder.HasIndex(d => new { d.Name, d.SiteId})
                .IsUnique(true);
        }
    }
}
