using System;
using System.Text.RegularExpressions;
using BraneMex.CXMobile.Services.Models;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;

namespace BraneMex.CXMobile.Services.CXDatabase
{
    /// <summary>
    /// Only these two providers are handled, and anything else throws.
    /// </summary>
    public enum DatabaseProvider { PostgreSQL, SqlServer }

    public static class ConfigureServices
    {
        // Primary connection string name - matches what all services use
        private const string DefaultCxConnectionStringName = "CX5Database";
        // Connection string name for backward compatibility with existing images.
        // Expected to be removed in near future, once no longer used by the relevant VALVIVEX components.
        private const string DefaultFallBackCXConnectionStringName = "CoreEntitiesContext";

        public static IServiceCollection AddCxDatabase(
            this IServiceCollection services,
            IConfiguration configuration)
        {
            // Registers a factory, so each consumer creates and disposes its own context. The
            // options lambda runs again for every context that is built.
            services.AddDbContextFactory<CxCoreDbContext>(
                options =>
                {
                    // Cloudimage settings hardcode a specific CoreEntitiesContext connection string name, which should
                    // be replaced by something neutral. However, to not break already deployed/initialized site images,
                    // we need to first additionally check against that old naming to prevent a breaking change.
                    var connectionString = configuration.GetConnectionString(DefaultCxConnectionStringName);
                    // A blank new-name string falls back to the legacy name. If both are missing,
                    // the empty string goes on to DetectDatabaseProvider.
                    if (string.IsNullOrWhiteSpace(connectionString))
                    {
                        connectionString = configuration.GetConnectionString(DefaultFallBackCXConnectionStringName);
                    }
                    // A regex sets each ${NAME} placeholder to its environment value, or to an
                    // empty string if unset. For example, "Password=${PW}" with PW unset becomes
                    // "Password=".
                    connectionString ??= string.Empty;

                    // Substitute ${VAR} placeholders with environment variable values (case-sensitive)
                    connectionString = Regex.Replace(connectionString, @"\$\{([^}]+)\}",
                        m => Environment.GetEnvironmentVariable(m.Groups[1].Value) ?? string.Empty);

                    var provider = DetectDatabaseProvider(connectionString);

                    switch (provider)
                    {
                        case DatabaseProvider.PostgreSQL:
                            options.UseNpgsql(connectionString, o =>
                            {
                                // Turns off the C# null semantics emulation, so comparisons
                                // against null columns follow SQL rules.
                                o.UseRelationalNulls(true);
                            });
                            break;

                        case DatabaseProvider.SqlServer:
                            options.UseSqlServer(connectionString);
                            // Static and process-wide: once any context is built for SQL Server,
                            // every CxCoreDbContext in the process sees true.
                            CxCoreDbContext.GuidUpperCase = true;
                            break;

                        default:
                            throw new NotSupportedException($"Database provider '{provider}' is not supported");
                    }
                });

            return services;
        }

        /// <summary>
        /// Detects the database provider from the connection string format.
        /// </summary>
        private static DatabaseProvider DetectDatabaseProvider(string connectionString)
        {
            // Handle empty connection strings (used by migrator for dotnet ef commands)
            if (string.IsNullOrWhiteSpace(connectionString))
                return DatabaseProvider.PostgreSQL;

            // Keywords are matched case-insensitively as substrings, so they can match inside
            // values too.
            var lower = connectionString.ToLowerInvariant();

            // "Host=" alone is not enough. A "Port=" or "Username=" must also appear before
            // PostgreSQL is chosen here.
            if (lower.Contains("host=")) // PostgreSQL uses "Host=" parameter
            {
                if (lower.Contains("port=") || lower.Contains("username="))
                {
                    return DatabaseProvider.PostgreSQL;
                }
            }

            // SQL Server keywords. For example, "Server=x;Database=y" yields SqlServer, while
            // "Host=h;Port=5432" yields PostgreSQL.
            if (lower.Contains("server=") || lower.Contains("data source=") ||
                lower.Contains("trustservercertificate=") || lower.Contains("integrated security="))
            {
                return DatabaseProvider.SqlServer;
            }

            // Anything unrecognised defaults to PostgreSQL, including a "Host=" string that has
            // neither port nor username.
            return DatabaseProvider.PostgreSQL;
        }
    }

    public class CxCoreDbContext(DbContextOptions<CxCoreDbContext> options) : DbContext(options)
    {
        /// <summary>
        /// Static setting shared by every instance. It is set by AddCxDatabase and is not reset
        /// when PostgreSQL is chosen.
        /// </summary>
        public static bool GuidUpperCase { get; set; }

        public DbSet<LicenseActivation> LicenseActivations { get; set; } = null!;
        public DbSet<SiteSetting> SiteSettings { get; set; } = null!;
        public DbSet<UserSetting> UserSettings { get; set; } = null!;
        public DbSet<DepartmentSetting> DepartmentSettings { get; set; } = null!;
        public DbSet<DepartmentStation> DepartmentStations { get; set; } = null!;
        public DbSet<Role> Roles { get; set; } = null!;
        public DbSet<RoleDepartmentStation> RoleDepartmentStations { get; set; } = null!;
        public DbSet<User> Users { get; set; } = null!;
        public DbSet<UserRole> UserRoles { get; set; } = null!;
        public DbSet<UserResourceRole> UserResourceRoles { get; set; } = null!;
        public DbSet<UserResourceType> UserResourceTypes { get; set; } = null!;
        public DbSet<Resource> Resources { get; set; } = null!;
        public DbSet<ResourceType> ResourceTypes { get; set; } = null!;
        public DbSet<RoleResourceType> RoleResourceTypes { get; set; } = null!;
        /// <summary>
        /// The property name differs from the entity, but it maps the MissionResource table.
        /// </summary>
        public DbSet<MissionResource> SimulationMissionResources { get; set; } = null!;
        public DbSet<MapElement> MapElements { get; set; } = null!;
        public DbSet<MessageAttachment> MessageAttachments { get; set; } = null!;

        /// <summary>
        /// Provider-specific conventions are decided by comparing the provider name string. Only
        /// Npgsql receives these conversions.
        /// </summary>
        protected override void ConfigureConventions(ModelConfigurationBuilder configurationBuilder)
        {
            // Temporary fix of timezone problems: https://github.com/npgsql/efcore.pg/issues/2342
            // https://learn.microsoft.com/en-us/ef/core/providers/sql-server/?tabs=dotnet-core-cli#all-supported-net-frameworks

            // Temporaryly convert DateTimeOffsets to strings. That's not the best solution,
            // as sorting by date will be broken due to mixed up timezones, but that's a start.
            if (Database.ProviderName == "Npgsql.EntityFrameworkCore.PostgreSQL")
            {
                configurationBuilder.Properties<DateTimeOffset>()
                    .HaveConversion<DateTimeOffsetToStringConverter>();

                configurationBuilder.Properties<DateTimeOffset?>()
                    .HaveConversion<DateTimeOffsetToStringConverter>();

                // The db model uses the standard Guid type, but the application prefers
                // to treat GUIDs as strings. This helps to keep that preference.
                // This can be helpful on all databases servers, not just Postgres,
                // but is primarily meant to be used for Postgres, which defaults to
                // lower-case GUID string representations which need conversion.
                // In future, this should be the default for all DB servers.

                // This hack can be used to apply this conversion, it is absolutely
                // critical for upgrading the server in EF8, even for non-Postgres servers.
                if (Environment.GetEnvironmentVariable("VALVIVEX_USE_STRING_AS_UUID") == "true")
                {
                    // Only applied when the variable equals exactly "true", case-sensitively.
                    // Changing it alters how Guid columns map.
                    configurationBuilder.Properties<Guid>()
                        .HaveConversion<GuidToStringConverter>();

                    configurationBuilder.Properties<Guid?>()
                        .HaveConversion<GuidToStringConverter>();
                }
            }
        }
    }
}
