/*
 * Converts between connection strings and ConnectionStringDto for SQL Server, LocalDB and
 * PostgreSQL. Every step goes through the generic DbConnectionStringBuilder, which matches keys by
 * exact name, ignoring case, and knows no provider synonyms.
 * GetConnectionStringDtoFromConnectionString splits a string into DTO fields.
 * GetNewConnectionString writes DTO fields back into a string, and
 * GetConnectionStringWithoutPassword masks the password. For SQL Server and LocalDB the existing
 * string is edited, so unknown keys survive. For PostgreSQL a new string is built from the DTO
 * alone.
 */
using MiviZo.Configurator.Dto;
using MiviZo.Configurator.Properties;
using MiviZo.SettingsProcessor.Enums;
using System;
using System.Data.Common;

namespace MiviZo.Configurator.Helpers
{
    public static class ConnectionStringHelper
    {
        //SQL-Server
        private static readonly string serverKey = "data source";
        /// <summary>
        /// The generic builder treats "initial catalog" and "database" as different keys, which is
        /// why LocalDB has its own key below.
        /// </summary>
        private static readonly string databaseNameKey = "initial catalog";
        private static readonly string useIntegratedAuthKey = "integrated security";
        private static readonly string userIdKey = "user id";
        private static readonly string passwordKey = "password";

        //PostgreSql
        private static readonly string portKey = "Port";
        private static readonly string hostKey = "Host";
        private static readonly string databaseKey = "Database";
        private static readonly string SSLModeKey = "SSL Mode";
        private static readonly string includeErrorDetailKey = "Include Error Detail";
        private static readonly string userNameKey = "Username";

        //LocalDB
        private static readonly string localDBDatabaseKey = "Database";

        //Helperfelder, welche bei ConnectionStringBuilder nicht möglich sind zu verwenden
        private static readonly string Encrypt = "Encrypt";
        /// <summary>
        /// Always written on the SQL Server and LocalDB path, whatever the input string held.
        /// </summary>
        private static readonly string TrustServerCert = "TrustServerCertificate";

        /// <summary>
        /// A missing key gives null rather than an exception.
        /// </summary>
        private static string GetStringValueFromConnectionString(DbConnectionStringBuilder dbConnectionStringBuilder, string key)
        {
            dbConnectionStringBuilder.TryGetValue(key, out object val);
            
            return val?.ToString();
        }

        /// <summary>
        /// Example: "Data Source=srv;Initial Catalog=db;Integrated Security=SSPI" with SqlServer
        /// gives Server "srv", DatabaseName "db" and UseIntegratedAuth true.
        /// </summary>
        public static ConnectionStringDto GetConnectionStringDtoFromConnectionString(string connectionString, DatabaseTypeEnum databaseType)
        {
            DbConnectionStringBuilder builder = new DbConnectionStringBuilder
            {
                ConnectionString = connectionString
            };

            if (databaseType != DatabaseTypeEnum.PostgreSQL)
            {
                string server = GetStringValueFromConnectionString(builder, serverKey);
                // LocalDB first tries "Database" and falls back to "initial catalog"; other types
                // read only "initial catalog".
                string databaseName = (databaseType == DatabaseTypeEnum.LocalDB ? GetStringValueFromConnectionString(builder, localDBDatabaseKey) : null)
                    ?? GetStringValueFromConnectionString(builder, databaseNameKey);

                // A missing or non-boolean "integrated security" value is treated as false,
                // except "SSPI", which means true.
                if (!builder.TryGetValue(useIntegratedAuthKey, out object integratedAuthValue) || !bool.TryParse(integratedAuthValue.ToString(), out bool useIntegratedAuth))
                    useIntegratedAuth = integratedAuthValue != null && string.Equals(integratedAuthValue.ToString(), "SSPI", StringComparison.OrdinalIgnoreCase);

                string userId = GetStringValueFromConnectionString(builder, userIdKey);
                string password = GetStringValueFromConnectionString(builder, passwordKey);

                // No SSL argument is passed, so SSLMode becomes "Disable" and Port stays null on
                // this path.
                return new ConnectionStringDto(server, databaseName, useIntegratedAuth, userId, password);
            }
            else
            {
                string host = GetStringValueFromConnectionString(builder, hostKey);
                string database = GetStringValueFromConnectionString(builder, databaseKey);

                bool sslMode = false;
                // A missing key means off. Any other value except "Disable" means on, so "Prefer"
                // becomes true and is stored as "Require".
                if (builder.TryGetValue(SSLModeKey, out object sslModeValue))
                {
                    string sslValue = sslModeValue?.ToString();
                    sslMode = !string.Equals(sslValue, ConnectionStringDto.SSLModeDisabled, StringComparison.OrdinalIgnoreCase);
                }

                string username = GetStringValueFromConnectionString(builder, userNameKey);
                string password = GetStringValueFromConnectionString(builder, passwordKey);

                string port = GetStringValueFromConnectionString(builder, portKey);

                // PostgreSQL never uses integrated auth here, so false is passed.
                return new ConnectionStringDto(host, database, false, username, password, sslMode, port);
            }
        }

        /// <summary>
        /// Example: a password of "abc" becomes "***", and an empty one becomes "&lt;leer&gt;".
        /// Without a "password" key, the string only passes through the builder.
        /// </summary>
        public static string GetConnectionStringWithoutPassword(string connectionString)
        {
            DbConnectionStringBuilder builder = new DbConnectionStringBuilder
            {
                ConnectionString = connectionString
            };

            if (builder.ContainsKey(passwordKey))
            {
                string password = GetStringValueFromConnectionString(builder, passwordKey);
                builder[passwordKey] = string.IsNullOrEmpty(password) ? "<leer>" : "***";
            }

            return builder.ConnectionString;
        }

        /// <summary>
        /// On the PostgreSQL path the connectionString argument is not read at all.
        /// </summary>
        public static string GetNewConnectionString(string connectionString, ConnectionStringDto connectionStringDto, DatabaseTypeEnum databaseTypeEnum, bool skipDatabaseName = false)
        {
            if (databaseTypeEnum != DatabaseTypeEnum.PostgreSQL)
            {
                DbConnectionStringBuilder builder = new DbConnectionStringBuilder
                {
                    ConnectionString = connectionString
                };

                // Assigning null through the builder's indexer removes the key, which the steps
                // below rely on.
                builder[useIntegratedAuthKey] = connectionStringDto.UseIntegratedAuth;
                builder[serverKey] = connectionStringDto.Server;
                //Encrypt false waren schon alte App Settings Einträge
                builder[Encrypt] = false;
                builder[TrustServerCert] = true;

                // Only the key for this type is set; any value already under the other database
                // key stays.
                if (databaseTypeEnum == DatabaseTypeEnum.LocalDB)
                {
                    builder[localDBDatabaseKey] = connectionStringDto.DatabaseName;
                }
                else
                {
                    builder[databaseNameKey] = connectionStringDto.DatabaseName;
                }

                if (connectionStringDto.UseIntegratedAuth)
                {
                    // With integrated auth, both credential keys are removed rather than left
                    // blank.
                    builder[userIdKey] = null;
                    builder[passwordKey] = null;
                }
                else
                {
                    builder[userIdKey] = connectionStringDto.UserId;
                    builder[passwordKey] = connectionStringDto.Password;
                }

                // Runs after the database name was set, so both database keys are stripped and the
                // string names only the server.
                if (skipDatabaseName)
                {
                    builder[localDBDatabaseKey] = null;
                    builder[databaseNameKey] = null;
                }

                return builder.ConnectionString;
            }
            else
            {
                DbConnectionStringBuilder builder = new DbConnectionStringBuilder
                {
                    ConnectionString = string.Empty
                };

                builder[hostKey] = connectionStringDto.Server;

                // A blank port leaves the key out, so the driver uses its own default.
                if (!string.IsNullOrWhiteSpace(connectionStringDto.Port))
                {
                    builder[portKey] = connectionStringDto.Port;
                }

                builder[databaseKey] = connectionStringDto.DatabaseName;
                builder[userNameKey] = connectionStringDto.UserId;
                builder[passwordKey] = connectionStringDto.Password;
                // A null SSLMode removes the key; a DTO built by its constructor always carries
                // "Require" or "Disable".
                builder[SSLModeKey] = connectionStringDto.SSLMode;
                // Always added here; DbExistenceContext strips it again before connecting.
                builder[includeErrorDetailKey] = "True";

                return builder.ConnectionString;
            }
        }
    }
}
