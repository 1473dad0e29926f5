using System.Data.Common;
using System.Diagnostics;
using System.Linq;
using DomainModel.Common;
using DomainModel.Security;
using Microsoft.EntityFrameworkCore;
using Npgsql;

namespace DomainModel.PostgresMigrations
{
    /// <summary>
    /// PostgreSQL setup for the data contexts: connection options with this assembly as the
    /// migrations assembly, delete rules, column defaults, the "public" schema and the organogram
    /// area filter.
    /// </summary>
    public class DbContextConfigurationServicePostgres : IDbContextConfigurationService
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly IExternalAccessManager mExternalAccessManager;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly global::Common.Interfaces.IConnectionStringConfiguration mConfiguration;

        public DbContextConfigurationServicePostgres(
            IExternalAccessManager externalAccessManager,
            global::Common.Interfaces.IConnectionStringConfiguration configuration)
        {
            mExternalAccessManager = externalAccessManager;
            mConfiguration = configuration;
        }

        public global::Common.Interfaces.IConnectionStringConfiguration ConnectionStringConfig => mConfiguration;

        public void ConfigureDbContextOptions(string connectionString, DbConnection dbConnection, DbContextOptionsBuilder optionsBuilder)
        {
            // A connection passed in wins over the connection string. Both paths register this
            // assembly (DomainModel.PostgresMigrations) as the migrations assembly.
            if (dbConnection != null)
            {
                optionsBuilder.UseNpgsql(dbConnection, x => x.MigrationsAssembly(typeof(DbContextConfigurationServicePostgres).Assembly.FullName));
            }
            else
            {
                optionsBuilder.UseNpgsql(connectionString, x => x.MigrationsAssembly(typeof(DbContextConfigurationServicePostgres).Assembly.FullName));
            }
        }

        public void OnModelCreating_DataEntitiesContext(ModelBuilder modelBuilder)
        {
            // A missing access manager counts as internal access.
            var isExternalAccess = mExternalAccessManager?.IsAccessExternal ?? false;
            var defaultNoActionFieldRelationType = modelBuilder.Model.GetEntityTypes()
                .SelectMany(t => t.GetForeignKeys())
                .Where(fk => !fk.IsOwnership && fk.DeleteBehavior == DeleteBehavior.Restrict);

            foreach (var fk in defaultNoActionFieldRelationType)
            {
                fk.DeleteBehavior = DeleteBehavior.ClientSetNull;
            }

            // The PostgreSQL entity configurations live in this assembly.
            modelBuilder.ApplyConfigurationsFromAssembly(GetType().Assembly);

            OnModelCreating_GenericPropertiesDefaultValue(modelBuilder);

            modelBuilder.Entity<DomainModel.Entitites.OrganogramArea>().HasQueryFilter(n => isExternalAccess == false && n.IsHiddenExternally == false || n.Type == global::Common.Enums.EntityEnums.OrganogramAreaTypeEnum.Sector || n.Type == global::Common.Enums.EntityEnums.OrganogramAreaTypeEnum.Staging);
        }

        public void OnModelCreating_GenericPropertiesDefaultValue(ModelBuilder modelBuilder)
        {
            // Every Entity gets database-side defaults: gen_random_uuid() for Id and the UTC time
            // for the four timestamps.
            foreach (var entityType in modelBuilder.Model.GetEntityTypes().Where(e => typeof(global::DomainModel.Common.Entities.Abstractions.Entity).IsAssignableFrom(e.ClrType)))
            {
                modelBuilder.Entity(entityType.ClrType).Property(nameof(global::DomainModel.Common.Entities.Abstractions.Entity.Id)).HasDefaultValueSql("gen_random_uuid()");
                modelBuilder.Entity(entityType.ClrType).Property(nameof(global::DomainModel.Common.Entities.Abstractions.Entity.DateInsertedInDatabase)).HasDefaultValueSql("now() at time zone 'utc'");
                modelBuilder.Entity(entityType.ClrType).Property(nameof(global::DomainModel.Common.Entities.Abstractions.Entity.DateUpdatedInDatabase)).HasDefaultValueSql("now() at time zone 'utc'");

                modelBuilder.Entity(entityType.ClrType).Property(nameof(global::DomainModel.Common.Entities.Abstractions.Entity.DateCreated)).HasDefaultValueSql("now() at time zone 'utc'");
                modelBuilder.Entity(entityType.ClrType).Property(nameof(global::DomainModel.Common.Entities.Abstractions.Entity.DateModified)).HasDefaultValueSql("now() at time zone 'utc'");
            }
        }

        public void OnModelCreating_ActiveDirectoryCacheEntitesContext(ModelBuilder modelBuilder)
        {
            // Same as the generic defaults, but Id and DateCreated get no default.
            foreach (var entityType in modelBuilder.Model.GetEntityTypes().Where(e => typeof(global::DomainModel.Common.Entities.Abstractions.Entity).IsAssignableFrom(e.ClrType)))
            {
                modelBuilder.Entity(entityType.ClrType).Property(nameof(global::DomainModel.Common.Entities.Abstractions.Entity.DateInsertedInDatabase)).HasDefaultValueSql("now() at time zone 'utc'");
                modelBuilder.Entity(entityType.ClrType).Property(nameof(global::DomainModel.Common.Entities.Abstractions.Entity.DateUpdatedInDatabase)).HasDefaultValueSql("now() at time zone 'utc'");

                modelBuilder.Entity(entityType.ClrType).Property(nameof(global::DomainModel.Common.Entities.Abstractions.Entity.DateModified)).HasDefaultValueSql("now() at time zone 'utc'");
            }
        }

        public void OneModelCreatingBase(ModelBuilder modelBuilder)
        {
            // The PostgreSQL migrations put every table in the "public" schema.
            modelBuilder.HasDefaultSchema("public");
        }

        public object GetDbParameter(string name, object value)
        {
            return new NpgsqlParameter(name, value);
        }
    }
}
