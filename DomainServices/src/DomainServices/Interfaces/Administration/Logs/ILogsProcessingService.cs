/*
 * Declares log handling: exporting logs as a zipped in-memory stream, and reading and updating
 * logging settings.
 */
using DomainServices.Contracts.Administration.Logs;
using DomainServices.Contracts.Common;
using System.IO;

namespace DomainServices.Interfaces.Administration.Logs
{
	public interface ILogsProcessingService
	{
		Task<MemoryStream> GenerateZippedLogs(RequestForLogsExportContract contract);

		Task<LoggingSettingsContract> GetSettings();

		Task<OperationResultContract> UpdateSettings(LoggingSettingsContract settings);

		/// <summary>
		/// Unlike the other members, this one is synchronous and returns nothing.
		/// </summary>
		void RemoveOldFiles();
	}
}
