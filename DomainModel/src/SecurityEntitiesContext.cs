/*
 * EF Core context for user, role, site, token, license and synchronization tables, opened on the
 * CoreEntitiesContext connection string. While the model is built, every non-ownership cascade
 * delete is turned into Restrict. Each SaveChanges overload first runs OnBeforeSaveChanges, which
 * stamps database timestamps on Entity types, sets DateModified and validates data annotations
 * before anything is written. Remove marks tracked entities as Deleted before EF's own removal.
 * SecurityEntitiesContextProvider creates a new context from the stored configuration and logger
 * on each CreateDbContext call.
 */
namespace DomainModel
{
    using global::Common.Extensions;
    using DomainModel.Common;
    using DomainModel.Entitites;
    using DomainModel.Interfaces;
    using Framework.DataAccess.DataContext;
    using global::Common.Logging;
    using Microsoft.EntityFrameworkCore;
    using Microsoft.EntityFrameworkCore.ChangeTracking;
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;

    public class SecurityEntitiesContext : BaseDbContext, ICoreEntitiesContext
    {
        #region DbSets

        public virtual DbSet<User> User { get; set; }

        public virtual DbSet<UserRefreshToken> UserRefreshToken { get; set; }

        public virtual DbSet<Role> Role { get; set; }

        public virtual DbSet<UserRole> AvailableRoleForUser { get; set; }

        public virtual DbSet<DepartmentStation> DepartmentStations { get; set; }        

        public virtual DbSet<Site> Site { get; set; }

        public virtual DbSet<SecurityToken> SecurityToken { get; set; }

        public virtual DbSet<LicenseActivation> LicenseActivation { get; set; }

        public virtual DbSet<DepartmentStationActiveDirectoryGroup> DepartmentStationActiveDirectoryGroups { get; set; }

        public virtual DbSet<SynchronizationClient> SynchronizationClient { get; set; }

        public virtual DbSet<SynchronizationClientAvailableDepartmentStation> SynchronizationClientAvailableDepartmentStations { get; set; }

        public virtual DbSet<SynchronizationMasterClient> SynchronizationMasterClients { get; set; }

        public virtual DbSet<SynchronizationConfiguration> SynchronizationConfigurations { get; set; }

        public virtual DbSet<AppSetting> AppSettings { get; set; }        
        
        public virtual DbSet<UserSessionDataEntity> UserSessionDataEntities { get; set; }

        public virtual DbSet<UserRolesAndMissionsStatusEntity> UserRolesAndMissionsStatusEntities { get; set; }                

        public virtual DbSet<MobileUserRolesAndMissionsStatusEntity> MobileUserRolesAndMissionsStatusEntities { get; set; }

        #endregion DbSets

        #region Constructors

        /// <summary>
        /// The connection string comes from the configuration's CoreEntitiesContext entry; the
        /// logger may be omitted and then stays null.
        /// </summary>
        public SecurityEntitiesContext(IDbContextConfigurationService configuration, ILogger logger = null) : base(configuration.ConnectionStringConfig.CoreEntitiesContext, configuration, logger)
        {
        }

        #endregion Constructors

        #region Model Creation

        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            // Owned-type links are left out, so owned data is still deleted together with its
            // owner.
            var foreignKeys = modelBuilder.Model
                .GetEntityTypes()
                .SelectMany(t => t.GetForeignKeys())
                .Where(fk => !fk.IsOwnership && fk.DeleteBehavior == DeleteBehavior.Cascade);
            foreach (var foreignKey in foreignKeys)
            {
                // With Restrict, deleting a principal that still has dependents fails instead of
                // deleting those dependents.
                foreignKey.DeleteBehavior = DeleteBehavior.Restrict;
            }
            
            // Base configuration runs after the loop, so any cascade it sets up is not changed by
            // it.
            base.OnModelCreating(modelBuilder);
        }

        #endregion Model Creation

        /// <summary>
        /// Sets the database timestamps of added and modified entities and validates them.
        /// </summary>
        /// <exception cref="ValidationException"></exception>        
        private void OnBeforeSaveChanges()
        {
            // Deleted and Unchanged entries are skipped, so they are neither stamped nor
            // validated.
            var changedEntries = this.ChangeTracker.Entries()
                .Where(e => e.State == EntityState.Added || e.State == EntityState.Modified);

            foreach (var entry in changedEntries)
            {
                var entity = entry.Entity;

                // Types not derived from Entity get no timestamps but are still validated below.
                if (entity is Common.Entities.Abstractions.Entity entityBase)
                {
                    if (entry.State != EntityState.Added)
                    {
                        entityBase.DateUpdatedInDatabase = DateTime.UtcNow;
                    }

                    if (entry.State == EntityState.Added)
                    {
                        entityBase.DateInsertedInDatabase = DateTime.UtcNow;
                        // A new row starts with DateModified equal to DateCreated; DateCreated
                        // 10:00 gives DateModified 10:00.
                        entityBase.DateModified = entityBase.DateCreated;                        
                    }
                    else
                    {
                        // First throws InvalidOperationException if no property named DateModified
                        // is mapped for this entity.
                        var modifiedEntity = entry.Properties.First(a => a.Metadata.Name == "DateModified");

                        // A DateModified set by the caller is kept; only an untouched one is
                        // overwritten with the current UTC time.
                        if (!modifiedEntity.IsModified)
                        {
                            entityBase.DateModified = DateTime.UtcNow;                            
                        }
                    }                        
                }

                var validateContext = new ValidationContext(entity);
                // Passing true checks every validation attribute, not only Required; a failure
                // throws ValidationException before base SaveChanges, so nothing in the batch is
                // written.
                Validator.ValidateObject(entity, validateContext, true);
            }
        }

        #region SaveChanges Overrides

        /// <summary>
        /// All four overloads run the same pre-save step before delegating, so no save path
        /// bypasses stamping and validation.
        /// </summary>
        public override int SaveChanges()
        {
            this.OnBeforeSaveChanges();
            return base.SaveChanges();
        }

        public override int SaveChanges(bool acceptAllChangesOnSuccess)
        {
            this.OnBeforeSaveChanges();
            return base.SaveChanges(acceptAllChangesOnSuccess);
        }

        public override Task<int> SaveChangesAsync(CancellationToken cancellationToken = default(CancellationToken))
        {
            this.OnBeforeSaveChanges();
            return base.SaveChangesAsync(cancellationToken);
        }

        public override Task<int> SaveChangesAsync(bool acceptAllChangesOnSuccess, CancellationToken cancellationToken = default(CancellationToken))
        {
            this.OnBeforeSaveChanges();
            return base.SaveChangesAsync(acceptAllChangesOnSuccess, cancellationToken);
        }

        public override EntityEntry<TEntity> Remove<TEntity>(TEntity entity)
        {
            // An untracked entity starts Detached and is attached as Deleted by the next step.
            var entry = this.Entry(entity);
            if (entry.State != EntityState.Added)
            {
                entry.State = EntityState.Deleted;
            }
            // For an Added entity the state is left alone, and EF's Remove detaches it, so no
            // insert or delete is sent.
            return base.Remove(entity);
        }

        #endregion SaveChanges Overrides

        public string GetDatabaseName()
        {
            // Name of the database on the underlying connection, as reported by
            // DbConnection.Database.
            return Database.GetDbConnection().Database;
        }
    }

    /// <summary>
    /// Provides instances of <see cref="SecurityEntitiesContext"/> class.
    /// </summary>
    public class SecurityEntitiesContextProvider : DataContextProvider<SecurityEntitiesContext>
    {
        private readonly IDbContextConfigurationService configuration;

        private readonly ILogger logger;

        /// <summary>
        /// Initializes a new instance of the <see cref="SecurityEntitiesContextProvider" /> class.
        /// </summary>
        /// <param name="configuration">Database context configuration service.</param>
        /// <param name="logger">Logger.</param>
        public SecurityEntitiesContextProvider(IDbContextConfigurationService configuration, ILogger logger)
        {
            this.configuration = configuration;
            this.logger = logger;
        }

        protected override SecurityEntitiesContext CreateDbContext()
        {
            // Each call returns a new context sharing the provider's configuration and logger.
            return new SecurityEntitiesContext(this.configuration, this.logger);
        }
    }
}
