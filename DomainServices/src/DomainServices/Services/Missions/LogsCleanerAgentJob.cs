/*
 * Prunes old database log entries in bounded batches, then triggers file cleanup through the logs
 * processing service. Run fetches entries older than a configured age, capped at a configured
 * count, deletes them through the repository and logs how many there were. Both settings are read
 * once in the constructor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Common.Logging;
using DomainModel.LogEntities;
using DomainServices.Interfaces.Administration.Logs;
using DomainServices.Interfaces.Missions;
using DomainServices.Repositories;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Configuration;

namespace DomainServices.Services.Missions
{
    public class LogsCleanerAgentJob : ILogsCleanerAgentJob
    {
        private readonly ILogger logger;
        private readonly ILogsEntitiesRepository<LogEntry> logEntriesRepository;
        private readonly ILogsProcessingService logsProcessingService;
        private readonly int deleteAfterTimeInDays;
        private readonly int maxNumberOfEntriesToBeDeleted;

        public LogsCleanerAgentJob(
            ILogger logger,
            IConfiguration configuration,
            ILogsEntitiesRepository<LogEntry> logEntriesRepository,
            ILogsProcessingService logsProcessingService)
        {
            this.logger = logger;
            this.logEntriesRepository = logEntriesRepository;
            this.logsProcessingService = logsProcessingService;
            // A missing key yields null, so the age falls back to 12 days.
            deleteAfterTimeInDays = configuration.GetValue<int?>(DeleteAfterTimeInDaysKey) ?? 12;
            // Caps a single run, so qualifying entries beyond this count stay until later runs.
            maxNumberOfEntriesToBeDeleted = configuration.GetValue<int?>(MaxNumberOfEntriesToBeDeletedKey) ?? 500;
        }

        private static string DeleteAfterTimeInDaysKey => "Jobs:LogsCleanerAgent:DeleteAfterTimeInDays";
        private static string MaxNumberOfEntriesToBeDeletedKey => "Jobs:LogsCleanerAgent:MaxNumberOfEntriesToBeDeleted";

        public async Task Run()
        {
            var logsToDelete = await GetLogsToDelete();
            await DeleteLogs(logsToDelete);

            // Called only after the database deletion finishes, so an exception there skips file
            // cleanup.
            logsProcessingService.RemoveOldFiles();
        }

        private async Task<List<LogEntry>> GetLogsToDelete()
        {
            // With the default of 12, only entries created strictly earlier than twelve days
            // before the current UTC time qualify.
            var filterDate = DateTime.UtcNow.AddDays(-deleteAfterTimeInDays);
            var logEntries = await logEntriesRepository.GetMany(m => m.DateCreated < filterDate)
                .AsNoTracking()
                .Take(maxNumberOfEntriesToBeDeleted)
                .ToListAsync();

            return logEntries;
        }

        private async Task DeleteLogs(List<LogEntry> logEntries)
        {
            await logEntriesRepository.DeleteRangeAsync(logEntries);
            // The logged count is the number fetched, which is zero when nothing qualifies.
            logger.Info($"Deleted {logEntries.Count} DB log entries.");
        }
    }
}
