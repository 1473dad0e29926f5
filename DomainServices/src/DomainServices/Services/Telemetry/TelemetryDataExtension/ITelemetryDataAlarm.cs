/*
 * Derives an optional true or false alarm flag from an array of telemetry data rows.
 */
using MiviZo.RestApi.Contracts.Resource;

namespace DomainServices.Services.Telemetry.TelemetryDataExtension
{
    public interface ITelemetryDataAlarm
    {
        bool? GetValue(TelemetryDataRowRestApiContract[] telemetryDataValues);
    }
}
