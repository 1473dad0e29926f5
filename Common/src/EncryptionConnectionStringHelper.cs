/*
 * Encrypts connection strings, and decrypts only strings that do not look like plain connection
 * strings, handing the cryptography to EncryptionSettingsHelper. Decryption never throws: a
 * failure is logged through the optional logger and becomes an empty string.
 */
using System;
using Common.Logging;

namespace Common
{
    public static class EncryptionConnectionStringHelper
    {
        public static string EncryptConnectionString(string connectionString, ILogger logger = null)
        {
            return EncryptionSettingsHelper.Encrypt(connectionString);
        }

        public static string DecryptConnectionString(string connectionString, ILogger logger = null)
        {
            return TryToDecryptConnectionString(connectionString, logger);
        }

        private static string TryToDecryptConnectionString(string connectionString, ILogger logger = null)
        {
            try
            {
                // Decrypt is called without the logger, so a first failure with the device id goes
                // unlogged. If the MAC-address fallback also fails, its exception is caught and
                // logged here.
                return IsEncryptedConnectionString(connectionString) ? EncryptionSettingsHelper.Decrypt(connectionString) : connectionString;
            }
            catch (Exception e)
            {
                logger?.Error(e, "Can not decrypt connection string.");
                return string.Empty;
            }
        }

        private static bool IsEncryptedConnectionString(string connectionString)
        {
            if (connectionString == null)
            {
                return false;
            }

            try
            {
                // First check if it looks like a PostgreSQL connection string
                if (connectionString.StartsWith("Host=") || connectionString.StartsWith("Server="))
                {
                    // A string starting with these keys is treated as plain and returned
                    // unchanged.
                    return false;
                }

                // Try to parse as SQL Server connection string
                var connectionStringBuilder = new Microsoft.Data.SqlClient.SqlConnectionStringBuilder(connectionString);
                // A string that parses but yields no keys, such as an empty one, counts as
                // encrypted; any other parseable string counts as plain.
                return string.IsNullOrEmpty(connectionStringBuilder.ToString());
            }
            catch
            {
                // If parsing fails as a SQL Server connection string, it's probably an encrypted string
                return true;
            }
        }
    }
}
