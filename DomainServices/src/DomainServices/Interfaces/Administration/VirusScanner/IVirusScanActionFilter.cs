using Microsoft.AspNetCore.Mvc.Filters;

namespace DomainServices.Interfaces.Administration.VirusScanner;

/// <summary>
/// Action filter that scans the files of an upload request before the action runs; the
/// VirusScan attribute takes it from the container.
/// </summary>
public interface IVirusScanActionFilter : IAsyncActionFilter
{
}
