/*
 * Holds switches choosing file and database logging for requests, API requests, sync and Active
 * Directory, database logging for performance, and extended logging.
 */
namespace DomainServices.Contracts.Administration.Logs;

public class LoggingSettingsContract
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
    public bool EnableExtendedLogging { get; set; }
}
