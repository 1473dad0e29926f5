/*
 * A DbContext with no entities. It takes a connection string and a database type and picks the
 * Npgsql or SQL Server provider from them. GetWalLevel sends a raw PostgreSQL query over the
 * context's connection.
 */
using MiviZo.SettingsProcessor.Enums;
using Microsoft.EntityFrameworkCore;
using System.Data.Common;

namespace MiviZo.Configurator.Helpers
{
    public class DbExistenceContext : DbContext
    {
        private readonly string connectionString;
        private readonly DatabaseTypeEnum databaseType;

        /// <summary>
        /// Both values are only read later in OnConfiguring.
        /// </summary>
        public DbExistenceContext(string connectionString, DatabaseTypeEnum databaseType)
        {
            this.connectionString = connectionString;
            this.databaseType = databaseType;
        }

        /// <summary>
        /// Reads the server's write-ahead log level. A null scalar gives null rather than an empty
        /// string.
        /// </summary>
        public string GetWalLevel()
        {
            using DbCommand command = Database.GetDbConnection().CreateCommand();
            command.CommandText = "SHOW wal_level";
            object result = command.ExecuteScalar();
            return result?.ToString();
        }

        protected override void OnConfiguring(DbContextOptionsBuilder optionsBuilder)
        {
            // Options set from outside take precedence, and then the stored string is ignored.
            if (!optionsBuilder.IsConfigured)
            {
                if (databaseType == DatabaseTypeEnum.PostgreSQL)
                {
                    // Npgsql 4.1, the last for .NET Framework, rejects the newer "Include Error Detail" key.
                    var builder = new DbConnectionStringBuilder { ConnectionString = connectionString };
                    builder.Remove("Include Error Detail");
                    optionsBuilder.UseNpgsql(builder.ConnectionString);
                }
                else
                    optionsBuilder.UseSqlServer(connectionString);
            }
        }
    }
}
