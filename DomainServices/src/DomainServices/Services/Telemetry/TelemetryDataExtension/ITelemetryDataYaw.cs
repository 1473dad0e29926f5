namespace DomainServices.Services.Telemetry.TelemetryDataExtension
{
    /// <summary>
    /// Reads the drone's yaw angle from telemetry rows.
    /// </summary>
    public interface ITelemetryDataYaw : ITelemetryDataDroneOrientation
    {
    }
}
