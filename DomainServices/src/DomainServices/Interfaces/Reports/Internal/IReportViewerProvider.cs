namespace DomainServices.Interfaces.Reports.Internal;

/// <summary>
/// Provides the rendered report.
/// </summary>
public interface IReportViewerProvider
{
    /// <summary>
    /// Returns the rendered report as raw bytes.
    /// </summary>
    Task<byte[]> ExecuteReport<TInput>(IMicrosoftReportDefinition<TInput> report);
    
}
