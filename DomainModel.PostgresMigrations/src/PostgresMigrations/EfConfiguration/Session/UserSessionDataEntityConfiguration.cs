/*
 * Configures session data with an Id key and allows one row per site and user pair, enforced by a
 * unique two-column index. Site and user also get their own indexes.
 */
using DomainModel.Entitites;

using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DomainModel.PostgresMigrations.EfConfiguration.Session;

public class UserSessionDataEntityConfiguration
: IEntityTypeConfiguration<UserSessionDataEntity>
{
    public void Configure(EntityTypeBuilder<UserSessionDataEntity> builder)
    {


        builder.HasKey(e => e.Id);

        builder.HasIndex(e => new { e.SiteId, e.UserId })
            .IsUnique();
        builder.HasIndex(e => e.SiteId);
        builder.HasIndex(e => e.UserId);
       

    }
}
