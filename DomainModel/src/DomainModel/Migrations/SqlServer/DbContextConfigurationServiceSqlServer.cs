/*
 * Sets up Entity Framework contexts for SQL Server. It picks the connection source and points
 * migrations at this assembly. Its model-building hooks set delete behaviours, apply configuration
 * classes, give common entity columns server-side defaults, add coordinate check constraints and
 * filter OrganogramArea for external access. The OrganogramArea filter depends on the
 * external-access manager at the moment the model is built. The hooks change a ModelBuilder in
 * place, and their order decides which setting wins.
 */
using System;
using System.Data.Common;
using System.Diagnostics;
using System.Linq;
using DomainModel.Common;
using DomainModel.LogEntities;
using DomainModel.Security;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata;

namespace DomainModel.Migrations.SqlServer
{
    public class DbContextConfigurationServiceSqlServer : IDbContextConfigurationService
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly IExternalAccessManager mExternalAccessManager;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly global::Common.Interfaces.IConnectionStringConfiguration mConfiguration;

        public DbContextConfigurationServiceSqlServer(
            IExternalAccessManager externalAccessManager,
            global::Common.Interfaces.IConnectionStringConfiguration configuration)
        {
            mExternalAccessManager = externalAccessManager;
            mConfiguration = configuration;
        }

        public global::Common.Interfaces.IConnectionStringConfiguration ConnectionStringConfig => mConfiguration;

        public void ConfigureDbContextOptions(string connectionString, DbConnection dbConnection, DbContextOptionsBuilder optionsBuilder)
        {
            if (dbConnection != null)
            {
                // An existing connection takes precedence over the connection string. Both
                // branches set the migrations assembly to this one, so migrations kept here are
                // the ones found.
                optionsBuilder.UseSqlServer(dbConnection,x => x.MigrationsAssembly(typeof(DbContextConfigurationServiceSqlServer).Assembly.FullName));
            }
            else
            {
                optionsBuilder.UseSqlServer(connectionString,x => x.MigrationsAssembly(typeof(DbContextConfigurationServiceSqlServer).Assembly.FullName));
            }
        }

        public void OnModelCreating_DataEntitiesContext(ModelBuilder modelBuilder)
        {
            // With no manager, access counts as internal. The value is read once, here, and
            // captured by the filter lambda, not re-read for each query.
            var isExternalAccess = mExternalAccessManager?.IsAccessExternal ?? false;
            // Foreign keys still set to Restrict become ClientSetNull. Tracked dependents then
            // have their key nulled when the principal is deleted, and ownership links are left
            // alone. This runs before ApplyConfigurationsFromAssembly, so any configuration class
            // that sets a delete behaviour explicitly overrides this.
            var defaultNoActionFieldRelationType = modelBuilder.Model.GetEntityTypes()
                .SelectMany(t => t.GetForeignKeys())
                .Where(fk => !fk.IsOwnership && fk.DeleteBehavior == DeleteBehavior.Restrict);

            foreach (var fk in defaultNoActionFieldRelationType)
            {
                fk.DeleteBehavior = DeleteBehavior.ClientSetNull;
            }

            modelBuilder.ApplyConfigurationsFromAssembly(GetType().Assembly);

            // This runs after the configuration classes, so these default SQL values replace any
            // that those classes set for the same properties.
            OnModelCreating_GenericPropertiesDefaultValue(modelBuilder);
            AddMapObjectMarkerConstraints(modelBuilder);

            // && binds tighter than ||. Sector and Staging areas always pass. Other areas pass
            // only for internal access with IsHiddenExternally false.
            modelBuilder.Entity<DomainModel.Entitites.OrganogramArea>().HasQueryFilter(n => isExternalAccess == false && n.IsHiddenExternally == false || n.Type == global::Common.Enums.EntityEnums.OrganogramAreaTypeEnum.Sector || n.Type == global::Common.Enums.EntityEnums.OrganogramAreaTypeEnum.Staging);
        }

        public void OnModelCreating_GenericPropertiesDefaultValue(ModelBuilder modelBuilder)
        {
            // Only entity types assignable to Entity are affected. Id gets a sequential GUID, and
            // each date column defaults to the server's UTC time on insert.
            foreach (var entityType in modelBuilder.Model.GetEntityTypes().Where(e => typeof(Common.Entities.Abstractions.Entity).IsAssignableFrom(e.ClrType)))
            {
                modelBuilder.Entity(entityType.ClrType).Property(nameof(Common.Entities.Abstractions.Entity.Id)).HasDefaultValueSql("newsequentialid()");
                modelBuilder.Entity(entityType.ClrType).Property(nameof(Common.Entities.Abstractions.Entity.DateInsertedInDatabase)).HasDefaultValueSql("getutcdate()");
                modelBuilder.Entity(entityType.ClrType).Property(nameof(Common.Entities.Abstractions.Entity.DateUpdatedInDatabase)).HasDefaultValueSql("getutcdate()");

                modelBuilder.Entity(entityType.ClrType).Property(nameof(Common.Entities.Abstractions.Entity.DateCreated)).HasDefaultValueSql("getutcdate()");
                modelBuilder.Entity(entityType.ClrType).Property(nameof(Common.Entities.Abstractions.Entity.DateModified)).HasDefaultValueSql("getutcdate()");
            }
        }

        public void OnModelCreating_ActiveDirectoryCacheEntitesContext(ModelBuilder modelBuilder)
        {
            // This is the same idea for the other context, but Id and DateCreated get no database
            // default here; only the three date columns listed do.
            foreach (var entityType in modelBuilder.Model.GetEntityTypes().Where(e => typeof(Common.Entities.Abstractions.Entity).IsAssignableFrom(e.ClrType)))
            {
                modelBuilder.Entity(entityType.ClrType).Property(nameof(Common.Entities.Abstractions.Entity.DateInsertedInDatabase)).HasDefaultValueSql("getutcdate()");
                modelBuilder.Entity(entityType.ClrType).Property(nameof(Common.Entities.Abstractions.Entity.DateUpdatedInDatabase)).HasDefaultValueSql("getutcdate()");

                modelBuilder.Entity(entityType.ClrType).Property(nameof(Common.Entities.Abstractions.Entity.DateModified)).HasDefaultValueSql("getutcdate()");
            }
        }

        public void OneModelCreatingBase(ModelBuilder modelBuilder)
        {

        }

        public object GetDbParameter(string name, object value)
        {
            // The parameter is returned as object, so callers going through the interface need no
            // SqlClient types.
            return new Microsoft.Data.SqlClient.SqlParameter(name, value);
        }

        protected void AddMapObjectMarkerConstraints(ModelBuilder modelBuilder)
        {
            // The list is materialised so that Contains can test each type's base against the full
            // set below.
            var entityTypesImplementingIMapable = modelBuilder.Model.GetEntityTypes().Where(e => typeof(Common.Entities.Interfaces.IGeoLocalizableEntity).IsAssignableFrom(e.ClrType)).ToList();
            foreach(var entityTypeImplementingIMapable in entityTypesImplementingIMapable)
            {
                // A type whose direct base is also in the list is skipped, since that base already
                // gets the constraint. A base type that implements the interface is itself in the
                // list, so only the top entity type of each hierarchy is constrained. A root has a
                // null BaseType, which Contains never matches.
                if (entityTypesImplementingIMapable.Contains(entityTypeImplementingIMapable.BaseType))
                {
                    continue;
                }

                // Map-visible types need both coordinates when IsVisibleOnMap is 1, and both or
                // neither when it is 0. For example, IsVisibleOnMap = 1 with only MapLongitude set
                // is rejected. Other types only need both or neither.
                string checkConstraint = typeof(Common.Entities.Interfaces.IMapVisibleEntity).IsAssignableFrom(entityTypeImplementingIMapable.ClrType) ? @"
                        ([IsVisibleOnMap] = 0 AND (([MapLongitude] IS NULL AND [MapLatitude] IS NULL) OR ([MapLongitude] IS NOT NULL AND [MapLatitude] IS NOT NULL)))
                        OR
                        ([IsVisibleOnMap] = 1 AND ([MapLongitude] IS NOT NULL AND [MapLatitude] IS NOT NULL))" : @"
                        ([MapLongitude] IS NULL AND [MapLatitude] IS NULL) OR ([MapLongitude] IS NOT NULL AND [MapLatitude] IS NOT NULL)";

                // The constraint is named after the CLR class, for example CHK_Site_MapCoordinates
                // for a class named Site.
                modelBuilder.Entity(entityTypeImplementingIMapable.ClrType)
                    .HasCheckConstraint(
                        "CHK_" + entityTypeImplementingIMapable.ClrType.Name + "_MapCoordinates",
                        checkConstraint
                    );
            }
        }
    }
}
