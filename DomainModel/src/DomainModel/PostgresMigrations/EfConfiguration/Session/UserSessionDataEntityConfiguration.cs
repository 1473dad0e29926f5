/*
 * Maps per-user session data with a primary key, a uniqueness rule and separate site and user
 * indexes.
 */
using DomainModel.Entitites;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DomainModel.PostgresMigrations.EfConfiguration.Session;

public class UserSessionDataEntityConfiguration : IEntityTypeConfiguration<UserSessionDataEntity>
{
    public void Configure(EntityTypeBuilder<UserSessionDataEntity> builder)
    {
        builder.HasKey(e => e.Id);

        // Only one session data row may exist for each site and user pair.
        builder.HasIndex(e => new { e.SiteId, e.UserId })
            .IsUnique();

        builder.HasIndex(e => e.SiteId);
        builder.HasIndex(e => e.UserId);
    }
}
