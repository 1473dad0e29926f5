namespace DomainServices.Contracts.Common;

/// <summary>
/// Contract containing IDs for Application Insights telemetry logging
/// </summary>
public class TelemetryContract
{
    /// <summary>
    /// Gets or sets the telemetry operation ID for tracking request correlation
    /// </summary>
    public string? TelemetryId { get; set; }

    /// <summary>
    /// Zda má telemetrii
    /// </summary>
    public bool HasTelemetryData { get; set; }
}
