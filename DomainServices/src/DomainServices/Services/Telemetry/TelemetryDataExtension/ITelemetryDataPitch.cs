namespace DomainServices.Services.Telemetry.TelemetryDataExtension
{
    /// <summary>
    /// Reads the drone's pitch angle from telemetry rows.
    /// </summary>
    public interface ITelemetryDataPitch : ITelemetryDataDroneOrientation
    {
    }
}
