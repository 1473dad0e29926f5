namespace DomainServices.Services.Telemetry.TelemetryDataExtension
{
    /// <summary>
    /// Reads the drone's roll angle from telemetry rows.
    /// </summary>
    public interface ITelemetryDataRoll : ITelemetryDataDroneOrientation
    {
    }
}
