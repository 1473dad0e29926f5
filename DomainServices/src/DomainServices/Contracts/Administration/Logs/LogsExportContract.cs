/*
 * Extends a translated operation result with a list of log file names and an export id.
 */
using Common;
using DomainServices.Contracts.Common;

namespace DomainServices.Contracts.Administration.Logs;

public class LogsExportContract : TranslatedOperationResultContract
{
    public IList<string> LogFileNames { get; set; }
    public Guid ExportId { get; set; }

    /// <summary>
    /// Both constructors start LogFileNames as an empty list, so it is not null after construction.
    /// </summary>
    public LogsExportContract()
    {
        LogFileNames = new List<string>();
    }

    public LogsExportContract(bool success, TranslatedClientMessage message) : base(success, message)
    {
        LogFileNames = new List<string>();
    }
}
