/*
 * Exports stored log entries as an in-memory zip, one file per day and logger. Entries are
 * counted, then read in pages of 5000 and grouped into zip entries. Files inside per-export
 * folders are served through a path check that keeps them inside the export directory. The service
 * also reads and writes the logging settings, and deletes export folders once they are older than
 * the retention time.
 */
using System.IO.Compression;
using System.Linq.Expressions;
using Common.Logging;
using DomainServices.Contracts.Administration.Logs;
using DomainServices.Contracts.Common;
using DomainServices.Interfaces.Administration.Logs;
using DomainServices.Repositories;
using DomainServices.Settings.AppSettings;
using DomainServices.Settings.Core.Interfaces;
using DomainModel;
using DomainModel.LogEntities;
using Framework.DataAccess.DataContext;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Configuration;
using Newtonsoft.Json;
using NLog;

namespace DomainServices.Services.Administration.Logs
{
    public class LogsProcessingService : ILogsProcessingService
    {
        private readonly ILogsEntitiesRepository<LogEntry> _logsEntitiesRepository;
        private readonly IAppSettingsProvider _appSettingsProvider;
        private readonly IDataContextProvider<LogEntitiesContext> _dataContextProvider;
        private readonly global::Common.Interfaces.IDateTimeProvider _dateTimeProvider;

        private readonly global::Common.Logging.ILogger _logger;

        private readonly int _maximumNumberOfLogEntriesInZipFile;
        private readonly TimeSpan _deleteTempExportedLogsTime;
        private readonly string _logDirectoryPath;

        public LogsProcessingService(
            ILogsEntitiesRepository<LogEntry> logsEntitiesRepository,
            IAppSettingsProvider appSettingsProvider,
            IConfiguration configuration,
            global::Common.Logging.ILogger logger,
            IDataContextProvider<LogEntitiesContext> dataContextProvider,
            global::Common.Interfaces.IDateTimeProvider dateTimeProvider
        )
        {
            _logsEntitiesRepository = logsEntitiesRepository;
            _appSettingsProvider = appSettingsProvider;
            _logger = logger;
            _dataContextProvider = dataContextProvider;
            _dateTimeProvider = dateTimeProvider;

            // Retention for export folders used by RemoveOldFiles; defaults to 2 hours when the
            // key is missing.
            _deleteTempExportedLogsTime = TimeSpan.FromHours(
                (configuration.GetValue<int?>(
                    "Jobs:LogsCleanerAgent:DeleteTempExportedLogsTimeInHours"
                )).GetValueOrDefault(2)
            );
            // Default 250000; see the size check in GenerateZippedLogs.
            _maximumNumberOfLogEntriesInZipFile =
                configuration.GetValue<int>("LogsProcessingService:MaximumNumberOfLogEntriesInZipFile", 250000);
            _logDirectoryPath = configuration.GetValue<string>("NLog:LogDirectory");
            // Export folders live under this path's ExportedLogs subfolder, so they fall back to
            // the system temp path too.
            if (string.IsNullOrEmpty(_logDirectoryPath))
            {
                _logDirectoryPath = Path.GetTempPath();
            }
        }

        public async Task<MemoryStream> GenerateZippedLogs(RequestForLogsExportContract contract)
        {
            _logger.Info($"Attempting to generate zipped logs from {contract.DateFrom:yyyy-MM-dd} to {contract.DateTo:yyyy-MM-dd}");
            var fromDate = contract.DateFrom.Date;
            // Exclusive upper bound: adding a day makes the whole DateTo day count, so from day D
            // to day D selects D 00:00 up to D+1 00:00.
            var toDate = contract.DateTo.Date.AddDays(1);
            var enabledLoggers = GetLoggersToExport(contract);
            Expression<Func<LogEntry, bool>> logEntryPredicate = logEntry =>
                logEntry.DateCreated >= fromDate &&
                logEntry.DateCreated < toDate &&
                (enabledLoggers).Contains(logEntry.Logger);
            var logEntriesCount = await _logsEntitiesRepository.GetMany(logEntryPredicate).CountAsync();
            _logger.Info($"Attempting to generate zipped logs from {contract.DateFrom:yyyy-MM-dd} to {contract.DateTo:yyyy-MM-dd} with {logEntriesCount} log entries (maximum number of log entries in zip file: {_maximumNumberOfLogEntriesInZipFile}).");
            // The limit applies only to spans over one day; a span of one day or less is exported
            // regardless of size. With dates three days apart and 300000 entries, an empty stream
            // is returned instead of a zip.
            if (contract.DateTo.Date - contract.DateFrom.Date > TimeSpan.FromDays(1) && logEntriesCount > _maximumNumberOfLogEntriesInZipFile)
            {
                return new MemoryStream();
            }

            // Pages of 5000 rows: 12001 entries give Math.Ceiling(2.4002) = 3 pages, skipping 0,
            // 5000 and 10000. With no logger flags set, the predicate matches nothing, the count
            // is 0, and the archive is written with no entries.
            var chunksCount = Math.Ceiling(logEntriesCount / (double)5000);
            var logEntries = new List<LogEntry>();
            for (var chunkIndex = 0; chunkIndex < chunksCount; chunkIndex++)
            {
                // Ordering by DateCreated gives Skip/Take a defined order across pages, and
                // AsNoTracking keeps the rows out of the change tracker; all pages still
                // accumulate in memory.
                var logEntriesChunk = await _logsEntitiesRepository.GetMany(logEntryPredicate)
                    .AsNoTracking()
                    .OrderBy(logEntry => logEntry.DateCreated)
                    .Skip(chunkIndex * 5000)
                    .Take(5000)
                    .ToListAsync();
                logEntries.AddRange(logEntriesChunk);
                // Asks the provider to dispose the contexts it has created before the next page is
                // read.
                _dataContextProvider.DisposeCreatedContexts();
            }

            var memoryStream = new MemoryStream();
            // leaveOpen is true, so the memory stream survives disposing the archive, which is
            // when the zip's central directory is written.
            await using (var zipArchive = new ZipArchive(memoryStream, ZipArchiveMode.Create, true))
            {
                foreach (var logEntriesForDate in logEntries.GroupBy(logEntry => logEntry.DateCreated.Date))
                {
                    foreach (var logEntriesForFileName in logEntriesForDate.GroupBy(GetLogFileName))
                    {
                        // One entry per day and file name, such as yyyy-MM-dd_error.log; logError
                        // and logClientError still land in separate files.
                        var entry = zipArchive.CreateEntry($"{logEntriesForDate.Key:yyyy-MM-dd}_{logEntriesForFileName.Key}.log");
                        // These usings end with each loop body, closing the entry before the next
                        // CreateEntry; Create mode allows only one open entry at a time.
                        await using var entryStream = await entry.OpenAsync();
                        await using var entryWriter = new StreamWriter(entryStream);
                        foreach (var logEntry in logEntriesForFileName.OrderBy(logEntry => logEntry.DateCreated))
                        {
                            // One JSON object per line, in DateCreated order within the file.
                            await entryWriter.WriteLineAsync(JsonConvert.SerializeObject(logEntry, Newtonsoft.Json.Formatting.None));
                        }
                    }
                }
            }

            // Rewinds so the caller reads the zip from its start.
            memoryStream.Position = 0;
            return memoryStream;
        }

        private static string GetLogFileName(LogEntry logEntry)
        {
            // Unknown logger names are used unchanged as the file name.
            return (logEntry.Logger) switch
            {
                "logError" => "error",
                "logClientError" => "client_error",
                "logInfo" => "info",
                "dbLogRequest" => "request",
                "dbLogApiRequest" => "api_request",
                "dbLogSync" => "sync",
                "dbLogAd" => "ad",
                "dbLogPerformance" => "performance",
                _ => logEntry.Logger
            };
        }

        public FileStream GetFileLogStream(Guid exportId, string fileName)
        {
            // Throws ArgumentException for names that escape the export folder; File.OpenRead
            // throws when the file does not exist.
            return File.OpenRead(GetExportedLogFileNamePath(exportId, fileName));
        }

        private static List<string> GetLoggersToExport(RequestForLogsExportContract contract)
        {
            // Each enabled flag adds the database logger names it covers; the error flag covers
            // both server and client errors.
            var forRet = new List<string>();
            if (contract.IsErrorEnabled)
            {
                forRet.Add("logError");
                forRet.Add("logClientError");
            }

            if (contract.IsInfoEnabled)
            {
                forRet.Add("logInfo");
            }

            if (contract.IsRequestEnabled)
            {
                forRet.Add("dbLogRequest");
            }

            if (contract.IsApiRequestEnabled)
            {
                forRet.Add("dbLogApiRequest");
            }

            if (contract.IsSyncEnabled)
            {
                forRet.Add("dbLogSync");
            }

            if (contract.IsAdEnabled)
            {
                forRet.Add("dbLogAd");
            }

            if (contract.IsPerformanceEnabled)
            {
                forRet.Add("dbLogPerformance");
            }

            return forRet;
        }

        private string GetExportedLogFileNamePath(Guid exportId, string filename)
        {
            // Both paths are made absolute so '..' segments are resolved before comparing. 'a.log'
            // gives relative path 'a.log' and is accepted. '../b.log' starts with '..' plus a
            // separator and is rejected, and an empty name or '.' gives '.' and is rejected too.
            var exportDirectory = Path.GetFullPath(Path.Combine(GetExportedLogDirectory(), exportId.ToString()));
            var filePath = Path.GetFullPath(Path.Combine(exportDirectory, filename));
            var relativePath = Path.GetRelativePath(exportDirectory, filePath);
            if (relativePath == "." ||
                relativePath == ".." ||
                relativePath.StartsWith(".." + Path.DirectorySeparatorChar) ||
                relativePath.StartsWith(".." + Path.AltDirectorySeparatorChar) ||
                Path.IsPathRooted(relativePath))
            {
                throw new ArgumentException("The file name must refer to a file inside the export directory.", nameof(filename));
            }

            return filePath;
        }

        private string GetExportedLogDirectory()
        {
            return Path.Combine(_logDirectoryPath, "ExportedLogs");
        }

        #region Logs settings

        public async Task<LoggingSettingsContract> GetSettings()
        {
            var loggingSettings =
                await _appSettingsProvider.GetValueAsync(appSettings => appSettings.LoggingSettings);
            return new LoggingSettingsContract
            {
                LogRequestsToFile = loggingSettings.LogRequestsToFile,
                LogRequestsToDb = loggingSettings.LogRequestsToDb,
                LogApiRequestsToFile = loggingSettings.LogApiRequestsToFile,
                LogApiRequestsToDb = loggingSettings.LogApiRequestsToDb,
                EnableExtendedLogging = loggingSettings.ExtendedLoggingEnabledUntilUtc >= _dateTimeProvider.GetUtcNow(),
                LogSyncToFile = loggingSettings.LogSyncToFile,
                LogSyncToDb = loggingSettings.LogSyncToDb,
                LogActiveDirectoryToFile = loggingSettings.LogActiveDirectoryToFile,
                LogActiveDirectoryToDb = loggingSettings.LogActiveDirectoryToDb,
                LogPerformanceToDb = loggingSettings.LogPerformanceToDb
            };
        }

        public async Task<OperationResultContract> UpdateSettings(LoggingSettingsContract settings)
        {
            ArgumentNullException.ThrowIfNull(settings);
            var loggingSettings = new global::Common.Logging.LoggingSettings
            {
                LogRequestsToFile = settings.LogRequestsToFile,
                LogRequestsToDb = settings.LogRequestsToDb,
                LogApiRequestsToFile = settings.LogApiRequestsToFile,
                LogApiRequestsToDb = settings.LogApiRequestsToDb,
                ExtendedLoggingEnabledUntilUtc = settings.EnableExtendedLogging
                    ? _dateTimeProvider.GetUtcNow().AddMinutes(30)
                    : null,
                LogSyncToFile = settings.LogSyncToFile,
                LogSyncToDb = settings.LogSyncToDb,
                LogActiveDirectoryToFile = settings.LogActiveDirectoryToFile,
                LogActiveDirectoryToDb = settings.LogActiveDirectoryToDb,
                LogPerformanceToDb = settings.LogPerformanceToDb
            };

            // Replaces the whole logging settings object; the result is always success once the
            // save completes.
            await _appSettingsProvider.SetValueAsync(appSettings => appSettings.LoggingSettings, loggingSettings);
            return new OperationResultContract(true, "");
        }

        #endregion

        public void RemoveOldFiles()
        {
            var logDirPath = GetExportedLogDirectory();
            var dirInfo = new DirectoryInfo(logDirPath);
            if (!dirInfo.Exists)
                return;

            var folders = dirInfo.GetDirectories();
            foreach (var folder in folders)
            {
                // Deleted with all contents once creation time plus retention has passed: with 2
                // hours, a folder created 3 hours ago goes. Files directly under ExportedLogs are
                // left alone, and the check uses the system clock rather than the injected date
                // provider.
                if (folder.CreationTimeUtc + _deleteTempExportedLogsTime < DateTime.UtcNow)
                {
                    folder.Delete(true);
                }
            }
        }
    }
}
