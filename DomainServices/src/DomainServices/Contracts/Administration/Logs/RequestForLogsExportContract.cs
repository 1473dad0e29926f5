/*
 * Describes a log export request: a required date range plus one enabled flag for each of seven
 * log kinds named by its properties.
 */
using System.ComponentModel.DataAnnotations;

namespace DomainServices.Contracts.Administration.Logs;

public class RequestForLogsExportContract
{
    [Required]
    public DateTime DateFrom { get; set; }
    [Required]
    public DateTime DateTo { get; set; }
    public bool IsInfoEnabled { get; set; }
    public bool IsErrorEnabled { get; set; }
    public bool IsRequestEnabled { get; set; }
    public bool IsApiRequestEnabled { get; set; }
    public bool IsSyncEnabled { get; set; }
    public bool IsAdEnabled { get; set; }
    public bool IsPerformanceEnabled { get; set; }
}
