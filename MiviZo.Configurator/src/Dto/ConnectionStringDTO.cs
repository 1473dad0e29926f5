/*
 * Editable parts of one database connection string, shared by the SQL Server, LocalDB and
 * PostgreSQL paths of ConnectionStringHelper.
 */
namespace MiviZo.Configurator.Dto
{
    public class ConnectionStringDto
    {
        /// <summary>
        /// These values are written straight into PostgreSQL SSL Mode, spelt as Npgsql's SslMode
        /// names: Npgsql 4.1, the last for .NET Framework, reads them case-sensitively.
        /// </summary>
        public const string SSLModeDisabled = "Disable";
        public const string SSLModeEnabled = "Require";
        public string Server { get; set; }
        public string DatabaseName { get; set; }
        public bool UseIntegratedAuth { get; set; }

        public string UserId { get; set; }
        public string Password { get; set; }
        public string SSLMode { get; set; }
        public string Port { get; set; }

        public ConnectionStringDto() { }

        /// <summary>
        /// The bool sslMode is turned into a stored string, so a DTO built here always has SSLMode
        /// "Require" or "Disable", never null.
        /// </summary>
        public ConnectionStringDto(string server, string databaseName, bool useIntegratedAuth, string userId, string password,bool sslMode = false, string port = null)
        {
            Server = server;
            DatabaseName = databaseName;
            UseIntegratedAuth = useIntegratedAuth;
            UserId = userId;
            Password = password;
            SSLMode = sslMode ? SSLModeEnabled: SSLModeDisabled;
            Port = port;
        }

        /// <summary>
        /// Null or empty counts as off, and so does "disable" in any case; any other text, such as
        /// "Prefer", counts as on.
        /// </summary>
        public bool IsSSLModeEnabled()
        {
            return !string.IsNullOrEmpty(SSLMode) && !string.Equals(SSLMode, ConnectionStringDto.SSLModeDisabled, System.StringComparison.OrdinalIgnoreCase);
        }
    }
}
