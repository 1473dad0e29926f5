/*
 * Allows one UserSetting row per user, key and site through a unique (UserId, Key, SiteId) index;
 * saving a duplicate combination fails.
 */
using DomainModel.Entitites;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DomainModel.EntitiesConfiguration
{
    public class UserSettingConfiguration : IEntityTypeConfiguration<UserSetting>
    {
        public void Configure(EntityTypeBuilder<UserSetting> builder)
        {
            builder.HasIndex(e => new { e.UserId, e.Key, e.SiteId }).IsUnique();
        }
    }
}
