/*
 * Allows at most one DepartmentSetting per Key for each combination of department station and
 * site, through a unique three-column index.
 */
using DomainModel.Entitites;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DomainModel.EntitiesConfiguration
{
    public class DepartmentSettingConfiguration : IEntityTypeConfiguration<DepartmentSetting>
    {
        public void Configure(EntityTypeBuilder<DepartmentSetting> builder)
        {
            builder.HasIndex(e => new
            {
                e.DepartmentStationId,
                e.Key,
                e.SiteId 
            }).IsUnique();
        }
    }
}
