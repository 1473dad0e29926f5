namespace Common;

/// <summary>
/// Supported database providers.
/// </summary>
public enum DatabaseProvider
{
	/// <summary>
	/// Microsoft SQL Server.
	/// </summary>
	SqlServer = 0,

	/// <summary>
	/// PostgreSQL.
	/// </summary>
	PostgreSQL = 1,
}
