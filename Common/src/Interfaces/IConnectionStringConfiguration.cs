/*
 * Connection strings for the core, document archive and log contexts, plus performance-logging,
 * distributed-system and database provider settings.
 */
namespace Common.Interfaces
{
	public interface IConnectionStringConfiguration
	{
		string CoreEntitiesContext { get; }

		string DocumentArchiveContext { get; }

		string LogEntitiesContext { get; }

		bool UseDbInterceptorsForPerformanceLogging { get; }

		bool IsDistributedSystem { get; }

		string DistributedServerName { get; }

		DatabaseProvider DatabaseProvider { get; }
	}
}
