/*
 * Reads the DatabaseProvider configuration value, which defaults to SqlServer when the key is
 * absent, and turns it into a DatabaseProvider.
 */
using Microsoft.Extensions.Configuration;

namespace Common.Database;

public static class DatabaseProviderConfiguration
{
	private const string DatabaseProviderConfigKey = "DatabaseProvider";
	private const string DefaultProvider = "SqlServer";

	public static DatabaseProvider GetDatabaseProvider(IConfiguration configuration)
	{
		string providerName = configuration.GetValue(DatabaseProviderConfigKey, DefaultProvider);

		// Lower-casing makes matching case-insensitive, so "Postgres" gives PostgreSQL; any
		// unrecognized name, such as "oracle", falls back to SqlServer.
		return providerName?.ToLowerInvariant() switch
		{
			"postgresql" or "postgres" => DatabaseProvider.PostgreSQL,
			"sqlserver" or "mssql" => DatabaseProvider.SqlServer,
			_ => DatabaseProvider.SqlServer
		};
	}
}
