/*
 * Allows one MapSetting per map, site and setting type through a unique index. It also makes
 * JsonData and SettingType required, so their columns are non-nullable.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using DomainModel.Entitites;
using DomainModel.Entitites.Maps;

namespace DomainModel.EntitiesConfiguration
{
    public class MapSettingConfiguration: IEntityTypeConfiguration<MapSetting>
    {
        public void Configure(EntityTypeBuilder<MapSetting> builder)
        {
            builder.HasIndex(e => new { e.MapId, e.SiteId, e.SettingType })
                .IsUnique();

            builder.Property(m => m.JsonData)
                .IsRequired();

            builder.Property(m => m.SettingType)
                .IsRequired();
        }
    }
}
