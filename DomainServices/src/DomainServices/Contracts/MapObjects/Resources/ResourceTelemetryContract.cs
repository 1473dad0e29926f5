using DomainServices.Contracts.Common;

namespace DomainServices.Contracts.MapObjects.Resources;

/// <summary>
/// Represents the telemetry attached to the resource
/// </summary>
public class ResourceTelemetryContract :TelemetryContract
{
    /// <summary>
    /// Roll, pitch and yaw are nullable because telemetry may not report them.
    /// </summary>
    public bool HasAlarmState { get; set; }
    /// <summary>
    /// Roll value calculated or reported from telemetry 
    /// </summary>
    public double? Roll { get; set; }

    /// <summary>
    /// Pitch value calculated or reported from telemetry 
    /// </summary>
    public double? Pitch { get; set; }

    /// <summary>
    /// Yaw value calculated or reported from telemetry 
    /// </summary>
    public double? Yaw { get; set; }
}
