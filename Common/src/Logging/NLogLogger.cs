/*
 * Sends application log calls to named NLog loggers and attaches shared properties to each entry
 * first: error number, version, site id and stack-trace flag. Most informational methods run only
 * while extended logging is on, and then per-target flags pick the file logger, the database
 * logger or both. Settings come from an optional provider taken from the service container, or
 * from built-in defaults. Error, ErrorWithId and LogClientError skip that check; the first two
 * drop only CxExceptions that opt out of the error log, and the ErrorWithId variants return the
 * random number stored on the entry.
 */
using System;
using Common.Exceptions;
using Common.Interfaces;
using Microsoft.AspNetCore.Http;
using NLog;
using Common.Extensions;
using NLog.Web;

namespace Common.Logging
{
    public class NLogLogger : ILogger
    {
        private readonly ILoggingSettingsProvider _loggingSettingsProvider;
        private readonly IDateTimeProvider _dateTimeProvider;
        /// <summary>
        /// Each field fetches a logger by name once per instance. Where its entries go and which
        /// levels pass is set by the NLog configuration's rules for that name, so renaming a string
        /// here detaches it from those rules.
        /// </summary>
        private readonly Logger _errorLogger = LogManager.GetLogger("logError");
        private readonly Logger _requestLogger = LogManager.GetLogger("logRequest");
        private readonly Logger _apiRequestLogger = LogManager.GetLogger("logApiRequest");
        private readonly Logger _requestDbLogger = LogManager.GetLogger("dbLogRequest");
        private readonly Logger _apiRequestDbLogger = LogManager.GetLogger("dbLogApiRequest");
        private readonly Logger _clientErrorLogger = LogManager.GetLogger("logClientError");
        private readonly Logger _infoLogger = LogManager.GetLogger("logInfo");
        private readonly Logger _performanceLogger = LogManager.GetLogger("logPerformance");
        private readonly Logger _obfuscationLogger = LogManager.GetLogger("logObfuscation");
        private readonly Logger _performanceDbLogger = LogManager.GetLogger("dbLogPerformance");
        private readonly Logger _syncLogger = LogManager.GetLogger("logSync");
        private readonly Logger _syncDbLogger = LogManager.GetLogger("dbLogSync");
        private readonly Logger _activeDirectoryLogger = LogManager.GetLogger("logAd");
        private readonly Logger _activeDirectoryDbLogger = LogManager.GetLogger("dbLogAd");
        private readonly Logger _cacheServiceLogger = LogManager.GetLogger("logCacheService");

        /// <summary>
        /// Leaves both the provider and the clock null, so GetSettings returns the defaults and
        /// IsExtendedLoggingEnabled is false. Every gated method then returns early, and
        /// IncludeStackTrace is false on every entry.
        /// </summary>
        public NLogLogger()
        {

        }

        public NLogLogger(IServiceProvider serviceProvider, IDateTimeProvider dateTimeProvider)
        {
            // Resolved optionally. If no provider is registered, GetSettings falls back to the
            // defaults.
            _loggingSettingsProvider = (ILoggingSettingsProvider)serviceProvider.GetService(typeof(ILoggingSettingsProvider));
            // A null clock is accepted here. IsExtendedLoggingEnabled then returns false instead
            // of throwing.
            _dateTimeProvider = dateTimeProvider;
        }

        /// <summary>
        /// Because the end time is null, the gate is closed under these defaults and the true flags
        /// have no effect. For example, SyncInfo returns before reading LogSyncToFile.
        /// </summary>
        private static LoggingSettings DefaultLoggingSettings { get; } = new LoggingSettings
        {
            ExtendedLoggingEnabledUntilUtc = null,
            LogApiRequestsToDb = false,
            LogApiRequestsToFile = false,
            LogRequestsToDb = false,
            LogRequestsToFile = false,
            LogSyncToDb = true,
            LogSyncToFile = true,
            LogActiveDirectoryToFile = true,
            LogActiveDirectoryToDb = true,
            LogPerformanceToDb = true
        };

        private LoggingSettings GetSettings()
        {
            // Blocks synchronously on the provider, and runs once per public call plus once per
            // parametrized logger built.
            return _loggingSettingsProvider != null ? _loggingSettingsProvider.GetLoggingSettings().GetAwaiter().GetResult() : DefaultLoggingSettings;
        }

        private bool IsExtendedLoggingEnabled(LoggingSettings loggingSettings)
        {
            // This is a lifted comparison, so a null end time or a missing clock gives false.
            // Reaching the end instant exactly still counts as on: an end of 12:00 with a current
            // time of 12:00 gives true.
            return loggingSettings.ExtendedLoggingEnabledUntilUtc >= _dateTimeProvider?.GetUtcNow();
        }

        /// <summary>
        /// Not gated by the settings. It uses only the common properties, with ErrorId and SiteId
        /// set to "NULL" and no inner-exception properties.
        /// </summary>
        public void Error(string message)
        {
            var logger = GetParametrizedLogger(_errorLogger);
            logger.Error(message);
        }

        public void Error(Exception exception, string additionalMessage = "", params object[] args)
        {
            // A CxException that opts out of the error log is dropped completely.
            if (exception is CxException cxException && !cxException.WriteErrorLog) return;
            // Formatting runs before the empty check, so a message that formats to an empty string
            // still falls back to the exception's own message.
            if (!args.IsNullOrEmpty())
            {
                // The args are format items, for example "Failed {0}" with "x" gives "Failed x".
                // Literal braces in the message then have to be doubled.
                additionalMessage = string.Format(additionalMessage, args);
            }

            // The exception must not be null: it is read here and when its inner exceptions are
            // attached.
            if (string.IsNullOrEmpty(additionalMessage))
            {
                additionalMessage = exception.Message;
            }

            // No site and no number are passed, so both ErrorId and SiteId are written as "NULL".
            var logger = GetErrorParametrizedLogger(_errorLogger, exception, null);
            logger.Error(exception, additionalMessage);
        }

        /// <summary>
        /// Unlike Error, this overload does not replace an empty message with the exception's
        /// message.
        /// </summary>
        public string ErrorWithId(Exception exception, string message, params object[] args)
        {
            // Returns null instead of an error number when the exception is suppressed.
            if (exception is CxException cxException && !cxException.WriteErrorLog) return null;
            if (!args.IsNullOrEmpty())
            {
                // When args are given, message must not be null, because string.Format throws on a
                // null format string.
                message = string.Format(message, args);
            }

            // The number is stored as ErrorId and returned, so the caller can quote it and match
            // it to the log entry.
            var number = ExceptionHelper.GetRandomErrorNumber();
            var logger = GetErrorParametrizedLogger(_errorLogger, exception, null, number);
            logger.Error(exception, message);
            return number;
        }

        /// <summary>
        /// A call with only the exception resolves to this overload, because the other one has no
        /// default for message. A call with a string second argument resolves to the other one,
        /// because a string does not convert to Guid?.
        /// </summary>
        public string ErrorWithId(Exception exception, Guid? siteId = null, string additionalMessage = "")
        {
            if (exception is CxException cxException && !cxException.WriteErrorLog) return null;

            if (string.IsNullOrEmpty(additionalMessage))
            {
                additionalMessage = exception.Message;
            }

            var number = ExceptionHelper.GetRandomErrorNumber();
            var logger = GetErrorParametrizedLogger(_errorLogger, exception, siteId, number);
            logger.Error(exception, additionalMessage);
            return number;
        }

        public void Request(HttpRequest request, string requestBody, long responseMilliseconds, string responseBody, int responseBodySize, int responseBodySizeAfterTruncate)
        {
            var loggingSettings = GetSettings();
            // Requires extended logging to be on and then checks each target flag separately, so
            // one request may be written to both file and database.
            if (!IsExtendedLoggingEnabled(loggingSettings)) return;

            if (loggingSettings.LogRequestsToFile)
            {
                LogRequest(_requestLogger, request, requestBody, responseMilliseconds, responseBody, responseBodySize, responseBodySizeAfterTruncate);
            }

            if (loggingSettings.LogRequestsToDb)
            {
                LogRequest(_requestDbLogger, request, requestBody, responseMilliseconds, responseBody, responseBodySize, responseBodySizeAfterTruncate);
            }
        }

        /// <summary>
        /// Shared by both request targets. Only the raw logger differs between the file call and
        /// the database call, so each entry carries the same properties.
        /// </summary>
        private void LogRequest(Logger rawLogger, HttpRequest request, string requestBody, long responseMilliseconds, string responseBody, int responseBodySize, int responseBodySizeAfterTruncate)
        {
            var logger = GetRequestParametrizedLogger(rawLogger, request, requestBody, responseMilliseconds, responseBody, responseBodySize, responseBodySizeAfterTruncate);

            // A GET to /api/items taking 42 ms gives "HTTP Request: GET /api/items - 42ms".
            logger.Info($"HTTP Request: {request.Method} {request.Path} - {responseMilliseconds}ms");
        }

        /// <summary>
        /// Follows the same gate-then-flags pattern as Request, but reads the API flags and uses
        /// the API loggers.
        /// </summary>
        public void ApiRequest(HttpRequest request, string requestBody, long responseMilliseconds, string responseBody, int responseBodySize, int responseBodySizeAfterTruncate)
        {
            var loggingSettings = GetSettings();
            if (!IsExtendedLoggingEnabled(loggingSettings)) return;

            if (loggingSettings.LogApiRequestsToFile)
            {
                LogApiRequest(_apiRequestLogger, request, requestBody, responseMilliseconds, responseBody, responseBodySize, responseBodySizeAfterTruncate);
            }

            if (loggingSettings.LogApiRequestsToDb)
            {
                LogApiRequest(_apiRequestDbLogger, request, requestBody, responseMilliseconds, responseBody, responseBodySize, responseBodySizeAfterTruncate);
            }
        }

        private void LogApiRequest(Logger rawLogger, HttpRequest request, string requestBody, long responseMilliseconds, string responseBody, int responseBodySize, int responseBodySizeAfterTruncate)
        {
            var logger = GetRequestParametrizedLogger(rawLogger, request, requestBody, responseMilliseconds, responseBody, responseBodySize, responseBodySizeAfterTruncate);
            
            // Differs from LogRequest only in the "API Request:" prefix.
            logger.Info($"API Request: {request.Method} {request.Path} - {responseMilliseconds}ms");
        }

        public void LogClientError(ClientErrorData clientErrorData)
        {
            // Null data is ignored silently.
            if (clientErrorData == null) return;

            // The site id comes from the payload itself. A missing one is written as "NULL".
            var logger = GetClientErrorParametrizedLogger(_clientErrorLogger, clientErrorData, clientErrorData.SiteId);
            logger.Error($"Client Error: {clientErrorData.Message} at {clientErrorData.URL} (Line: {clientErrorData.Line}, Column: {clientErrorData.Column})");
        }

        /// <summary>
        /// Has no per-target flag. Once the gate passes, the message always goes to the single info
        /// logger.
        /// </summary>
        public void Info(string message)
        {
            var loggingSettings = GetSettings();
            if (!IsExtendedLoggingEnabled(loggingSettings)) return;

            var logger = GetParametrizedLogger(_infoLogger);
            logger.Info(message);
        }

        /// <summary>
        /// The two flags are independent, so with both set one message is written twice, once per
        /// logger.
        /// </summary>
        public void SyncInfo(string message)
        {
            var loggingSettings = GetSettings();
            if (!IsExtendedLoggingEnabled(loggingSettings)) return;

            if (loggingSettings.LogSyncToFile)
            {
                var logger = GetParametrizedLogger(_syncLogger);
                logger.Info(message);
            }

            if (loggingSettings.LogSyncToDb)
            {
                var dbLogger = GetParametrizedLogger(_syncDbLogger);
                dbLogger.Info(message);
            }
        }

        public void WorkflowInfo(string message)
        {
            var loggingSettings = GetSettings();
            if (!IsExtendedLoggingEnabled(loggingSettings)) return;

            // Uses the same loggers and flags as sync messages.
            if (loggingSettings.LogSyncToFile)
            {
                var logger = GetParametrizedLogger(_syncLogger);
                logger.Info(message);
            }

            if (loggingSettings.LogSyncToDb)
            {
                var dbLogger = GetParametrizedLogger(_syncDbLogger);
                dbLogger.Info(message);
            }
        }

        public void Performance(string message)
        {
            var loggingSettings = GetSettings();
            if (!IsExtendedLoggingEnabled(loggingSettings)) return;

            // The file log is written whenever extended logging is on. Only the database copy has
            // its own flag.
            var logger = GetParametrizedLogger(_performanceLogger);
            logger.Info(message);

            if (loggingSettings.LogPerformanceToDb)
            {
                var dbLogger = GetParametrizedLogger(_performanceDbLogger);
                dbLogger.Info(message);
            }
        }

        public void ActiveDirectoryInfo(string message, Exception exception = null)
        {
            var loggingSettings = GetSettings();
            if (!IsExtendedLoggingEnabled(loggingSettings)) return;

            if (loggingSettings.LogActiveDirectoryToFile)
            {
                var logger = GetParametrizedLogger(_activeDirectoryLogger);
                // When an exception is given, the message text is not logged.
                if (exception != null) logger.Info(exception); else logger.Info(message);
            }

            if (loggingSettings.LogActiveDirectoryToDb)
            {
                var dbLogger = GetParametrizedLogger(_activeDirectoryDbLogger);

                if (exception != null) dbLogger.Info(exception); else dbLogger.Info(message);
            }
        }

        /// <summary>
        /// Not gated by the settings. It writes at Info level through the common properties.
        /// </summary>
        public void Obfuscation(string message)
        {
            var logger = GetParametrizedLogger(_obfuscationLogger);
            logger.Info(message);
        }

        /// <summary>
        /// The args go to NLog as message parameters instead of through string.Format here.
        /// </summary>
        public void CacheInfo(string message, params object[] args)
        {
            if (!IsExtendedLoggingEnabled(GetSettings())) return;
            // Writes to the raw logger, so none of the common properties are attached.
            _cacheServiceLogger.Info(message, args);
        }

        /// <summary>
        /// Whether a Debug entry is kept also depends on the minimum level that the configuration
        /// sets for this logger name.
        /// </summary>
        public void CacheDebug(string message, params object[] args)
        {
            if (!IsExtendedLoggingEnabled(GetSettings())) return;
            _cacheServiceLogger.Debug(message, args);
        }

        /// <summary>
        /// Used by Error(string), the info-style methods and both request paths. It is the only
        /// builder that sets PId.
        /// </summary>
        private Logger GetParametrizedLogger(Logger rawLogger)
        {
            // These properties feed the layouts. The string "NULL" marks a missing id, and the
            // stack-trace flag reads the settings again.
            return rawLogger.WithProperty("ErrorId", "NULL")
                .WithProperty("Version", VersionLogHelper.GetVersionInfoText())
                .WithProperty("PId", System.Environment.ProcessId)
                .WithProperty("SiteId", "NULL")
                .WithProperty("IncludeStackTrace", IsExtendedLoggingEnabled(GetSettings()));
        }

        /// <summary>
        /// A null or empty number gives "NULL". The exception must be non-null because its
        /// InnerException is read directly. Inner-exception properties are null when that level
        /// does not exist.
        /// </summary>
        private Logger GetErrorParametrizedLogger(Logger rawLogger, Exception exception, Guid? siteId, string number = null)
        {
            // Only three levels of inner exceptions become separate properties. Any deeper ones
            // remain reachable only through the exception itself.
            return rawLogger.WithProperty("ErrorId", string.IsNullOrEmpty(number) ? "NULL" : number)
                .WithProperty("Version", VersionLogHelper.GetVersionInfoText())
                .WithProperty("SiteId", !siteId.HasValue ? "NULL" : siteId)
                .WithProperty("IncludeStackTrace", IsExtendedLoggingEnabled(GetSettings()))
                .WithProperty("InnerException", exception.InnerException)
                .WithProperty("InnerException1", exception.InnerException?.InnerException)
                .WithProperty("InnerException2", exception.InnerException?.InnerException?.InnerException);
        }

        /// <summary>
        /// GetSettings runs twice here, once for IncludeStackTrace and once for Stack. The client
        /// stack is included only while extended logging is on and is otherwise an empty string.
        /// </summary>
        private Logger GetClientErrorParametrizedLogger(Logger rawLogger, ClientErrorData clientErrorData, Guid? siteId)
        {
            return rawLogger.WithProperty("ErrorId", "NULL")
                .WithProperty("Version", VersionLogHelper.GetVersionInfoText())
                .WithProperty("SiteId", !siteId.HasValue ? "NULL" : siteId)
                .WithProperty("IncludeStackTrace", IsExtendedLoggingEnabled(GetSettings()))
                .WithProperty("Message", clientErrorData.Message ?? "")
                .WithProperty("Column", clientErrorData.Column.ToString() ?? "")
                .WithProperty("Line", clientErrorData.Line.ToString() ?? "")
                .WithProperty("Stack", IsExtendedLoggingEnabled(GetSettings()) ? clientErrorData.Stack ?? "" : "")
                .WithProperty("URL", clientErrorData.URL ?? "")
                .WithProperty("UserId", clientErrorData.UserId.ToString())
                .WithProperty("IpAddress", clientErrorData.IpAddress ?? "")
                .WithProperty("RequestOrigin", clientErrorData.RequestOrigin)
                .WithProperty("MissionId", clientErrorData.MissionId)
                .WithProperty("RoleId", clientErrorData.RoleId)
                .WithProperty("ClientAppVersion", clientErrorData.ClientAppVersion)
                .WithProperty("ClientCommitHash", clientErrorData.ClientCommitHash)
                .WithProperty("RequestUserAgent", clientErrorData.RequestUserAgent);
        }

        /// <summary>
        /// Starts from the common properties and adds the request and response details.
        /// Response-Time for 42 ms reads "42[ms]". With sizes 120 and 50, Is-Truncated reads
        /// "response body (truncated to 50kB of 120kB of original content)", and with equal sizes
        /// it is empty.
        /// </summary>
        private Logger GetRequestParametrizedLogger(Logger rawLogger, HttpRequest request, string requestBody, long responseMilliseconds, string responseBody, int responseBodySize, int responseBodySizeAfterTruncate)
        {
            return GetParametrizedLogger(rawLogger)
                .WithProperty("RequestBody", requestBody)
                .WithProperty("Path", request.Path)
                .WithProperty("Method", request.Method)
                .WithProperty("ContentType", request.ContentType)
                .WithProperty("Origin", request.Headers.Origin)
                .WithProperty("User-Agent", request.Headers.UserAgent)
                .WithProperty("Response-Time", $"{responseMilliseconds}[ms]")
                .WithProperty("ResponseBody", responseBody)
                .WithProperty("Is-Truncated", responseBodySize != responseBodySizeAfterTruncate ? $"response body (truncated to {responseBodySizeAfterTruncate}kB of {responseBodySize}kB of original content)" : "");
        }
    }
}
