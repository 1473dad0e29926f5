/*
 * Supplies the application's connection strings and a few database settings from an
 * IConfiguration, and passes the standard configuration lookups straight through to it. Each
 * connection string is read by name, decrypted through EncryptionConnectionStringHelper on first
 * access and then cached. The boolean and name settings and the provider are read from
 * configuration on every access.
 */
using Common.Database;
using Common.Interfaces;
using Common.Logging;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Primitives;
using System.Collections.Concurrent;
using System.Collections.Generic;

namespace Common
{
    public class ConnectionStringConfiguration : IConnectionStringConfiguration
    {
        /// <summary>
        /// Keyed by connection string name and static, so every instance shares it: the first
        /// decrypted value stays for the process lifetime, and neither later configuration changes
        /// nor a different IConfiguration given to another instance are seen.
        /// </summary>
        private static readonly ConcurrentDictionary<string, object> cachedValues = new ConcurrentDictionary<string, object>();

        private readonly IConfiguration configuration;
        private readonly ILogger logger;

        /// <summary>
        /// GetOrAdd hands the key to the factory, so the key text doubles as the connection string
        /// name. Under concurrent first access the factory may run more than once, but only one
        /// result is stored.
        /// </summary>
        public string CoreEntitiesContext => cachedValues.GetOrAdd(
                "CoreEntitiesContext",
                x => DecryptConnectionString(x)).ToString();

        public string DocumentArchiveContext => cachedValues.GetOrAdd(
                "DocumentArchiveContext",
                x => DecryptConnectionString(x)).ToString();

        public string LogEntitiesContext => cachedValues.GetOrAdd(
                "LogEntitiesContext",
                x => DecryptConnectionString(x)).ToString();

        /// <summary>
        /// Unlike the connection strings, this is not cached, and a missing key yields false.
        /// </summary>
        public bool UseDbInterceptorsForPerformanceLogging => configuration.GetValue<bool>("Logging:UseDbInterceptorsForPerformanceLogging");

        public bool IsDistributedSystem => configuration.GetValue<bool>("IsDistributedSystem");

        public string DistributedServerName => configuration.GetValue<string>("DistributedSystemName");

        public DatabaseProvider DatabaseProvider => DatabaseProviderConfiguration.GetDatabaseProvider(configuration);

        public ConnectionStringConfiguration(IConfiguration configuration, ILogger logger)
        {
            this.configuration = configuration;
            this.logger = logger;
        }

        public IEnumerable<IConfigurationSection> GetChildren() => configuration.GetChildren();

        public IChangeToken GetReloadToken() => configuration.GetReloadToken();

        public IConfigurationSection GetSection(string key) => configuration.GetSection(key);

        private string DecryptConnectionString(string connectionStringName)
        {
            var encryptedConnectionString = configuration.GetConnectionString(connectionStringName);
            return EncryptionConnectionStringHelper.DecryptConnectionString(encryptedConnectionString, logger);
        }
    }
}
