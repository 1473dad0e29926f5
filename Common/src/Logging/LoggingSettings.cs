/*
 * Switches that choose where request, API, sync, Active Directory and performance logs go, plus an
 * optional UTC end time for extended logging.
 */
using System;
using Newtonsoft.Json;

namespace Common.Logging
{
    public class LoggingSettings
    {
        public bool LogRequestsToFile { get; set; }
        public bool LogRequestsToDb { get; set; }
        public bool LogApiRequestsToFile { get; set; }
        public bool LogApiRequestsToDb { get; set; }
        public bool LogSyncToFile { get; set; }
        public bool LogSyncToDb { get; set; }
        public bool LogActiveDirectoryToFile { get; set; }
        public bool LogActiveDirectoryToDb { get; set; }
        public bool LogPerformanceToDb { get; set; }
        public DateTime? ExtendedLoggingEnabledUntilUtc { get; set; }
        
        /// <summary>
        /// True only when all four request and API flags are off; the sync, Active Directory and
        /// performance flags play no part. It is left out of Newtonsoft JSON output.
        /// </summary>
        [JsonIgnore]
        public bool AllRequestLoggingDisabled => !LogRequestsToFile && !LogRequestsToDb && !LogApiRequestsToFile && !LogApiRequestsToDb;
    }
}
