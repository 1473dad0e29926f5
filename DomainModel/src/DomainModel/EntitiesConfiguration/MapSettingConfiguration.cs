/*
 * Allows one MapSetting per map, site and setting type, and makes JsonData and SettingType
 * non-nullable.
 */
using DomainModel.Entitites.Maps;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DomainModel.EntitiesConfiguration
{
    public class MapSettingConfiguration : IEntityTypeConfiguration<MapSetting>
    {
        public void Configure(EntityTypeBuilder<MapSetting> builder)
        {
            // A second row with the same MapId, SiteId and SettingType is rejected by the database
            // when saved.
            builder.HasIndex(e => new
            {
                e.MapId,
                e.SiteId,
                e.SettingType
            })
            .IsUnique();

            builder.Property(m => m.JsonData).IsRequired();
            builder.Property(m => m.SettingType).IsRequired();
        }
    }
}
