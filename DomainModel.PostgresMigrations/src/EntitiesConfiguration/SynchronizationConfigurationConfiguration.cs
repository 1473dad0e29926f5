/*
 * Caps ClientName at 450 characters, requires ConfigurationType, gives both offline-check settings
 * a database default of 2000 and makes (ClientName, ConfigurationType) unique.
 */
using Common.Enums.EntityEnums;
using DomainModel.Entitites;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DomainModel.EntitiesConfiguration
{
    public class SynchronizationConfigurationConfiguration : IEntityTypeConfiguration<SynchronizationConfiguration>
    {
        public void Configure(EntityTypeBuilder<SynchronizationConfiguration> builder)
        {
            builder.Property(x => x.ClientName).HasMaxLength(450);
            builder.Property(x => x.ConfigurationType).IsRequired();
            // EF omits a property still holding its CLR default on insert, so a 0 set in code is
            // stored as 2000.
            builder.Property(x => x.OfflineCheckIntervalInMiliseconds).HasDefaultValue(2000);
            builder.Property(x => x.OfflineCheckTimeoutInMiliseconds).HasDefaultValue(2000);
            // With no filter the index covers every row; PostgreSQL treats NULLs as distinct, so
            // rows with NULL ClientName do not collide.
            builder.HasIndex(x => new { x.ClientName, x.ConfigurationType }).IsUnique().HasFilter(null);
        }
    }
}
