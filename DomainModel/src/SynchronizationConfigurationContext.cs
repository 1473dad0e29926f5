/*
 * EF Core context exposing SynchronizationConfiguration and Role sets on the CoreEntitiesContext
 * connection string. Model creation first applies the shared default-value setup from
 * DbContextConfigurationServiceService, then the rules for the synchronization configuration
 * table: a capped client name, a required type, default offline timings and a unique client and
 * type pair.
 */
using Common.Entities;
using Common.Enums;
using Common.Extensions;
using DomainModel.Common;
using DomainModel.Entitites;
using DomainModel.Interfaces;
using global::Common.Logging;
using Microsoft.EntityFrameworkCore;

namespace DomainModel
{
    public class SynchronizationConfigurationContext : BaseDbContext, ICoreEntitiesContext
    {
        public SynchronizationConfigurationContext(IDbContextConfigurationService dbContextConfigurationService, ILogger logger) : 
            base(dbContextConfigurationService.ConnectionStringConfig.CoreEntitiesContext, dbContextConfigurationService, logger)
        {
        }

        public virtual DbSet<SynchronizationConfiguration> SynchronizationConfiguration { get; set; }


        public virtual DbSet<Role> Roles { get; set; }

        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            // Shared setup runs first, so a later rule for the same property setting replaces an
            // earlier one.
            DbContextConfigurationServiceService.OnModelCreating_GenericPropertiesDefaultValue(modelBuilder);
            OnSynchronizationConfigurationModelCreating(modelBuilder);
        }

        private static void OnSynchronizationConfigurationModelCreating(ModelBuilder modelBuilder)
        {
            // Capped at 450 characters; ClientName is also a key column of the unique index below.
            modelBuilder.Entity<SynchronizationConfiguration>().Property(e => e.ClientName).HasMaxLength(450);
            modelBuilder.Entity<SynchronizationConfiguration>()
                .Property(e => e.ConfigurationType).IsRequired();
            
            // The database supplies 2000 milliseconds when an insert does not give this column a
            // value.
            modelBuilder.Entity<SynchronizationConfiguration>()
                .Property(e => e.OfflineCheckIntervalInMiliseconds)
                .HasDefaultValue(2000);

            modelBuilder.Entity<SynchronizationConfiguration>()
                .Property(e => e.OfflineCheckTimeoutInMiliseconds)
                .HasDefaultValue(2000);


            // One configuration per type for each client; a second row with the same ClientName
            // and ConfigurationType fails on insert. HasFilter(null) drops any index filter, so
            // rows with a null ClientName also count toward uniqueness.
            modelBuilder.Entity<SynchronizationConfiguration>()
                .HasIndex(synchronizationConfiguration =>
                    new { synchronizationConfiguration.ClientName, synchronizationConfiguration.ConfigurationType }).IsUnique()
                .HasFilter(null);
        }
    }
}
