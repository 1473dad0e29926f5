/*
 * Derives an optional orientation value, as a double, from an array of telemetry data rows.
 */
using MiviZo.RestApi.Contracts.Resource;

namespace DomainServices.Services.Telemetry.TelemetryDataExtension
{
    public interface ITelemetryDataDroneOrientation
    {
        double? GetValue(TelemetryDataRowRestApiContract[] telemetryDataValues);
    }
}
