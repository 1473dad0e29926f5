/*
 * Applies a pitch reading to a resource's telemetry. It reads the pitch row from both the previous
 * and the current row sets. When the two differ, it stores the current value folded into
 * -180..180. It then reports under the pitch key whether a change was seen.
 */
using System.Threading.Tasks;
using DomainModel.Entitites;
using Common.Enums;
using Common;
using MiviZo.RestApi.Contracts.Resource;
using DomainServices.Contracts.Telemetry;

namespace DomainServices.Services.Telemetry.TelemetryDataExtension;

public class TelemetryDataPitch : TelemetryDataDroneOrientation, ITelemetryExtendedValue, ITelemetryDataPitch, ITelemetryDataDroneOrientation
{
    public static ProcessableTelemetryDataKey TelemetryDataKey => ProcessableTelemetryDataKey.Pitch;

    public double? GetValue(TelemetryDataRowRestApiContract[]? telemetryDataValues) =>
        GetValue(TelemetryDataKey.GetDescription(), telemetryDataValues);

    /// <summary>
    /// Handle does nothing and returns a completed task; all updating happens in
    /// SetResourceTelemetryDataValue.
    /// </summary>
    public Task Handle(ResourceTelemetryData resourceTelemetryData, TelemetryDataRowRestApiContract[] telemetryDataValues) =>
        Task.CompletedTask;

    public async Task<SetTelemetryResultContract> SetResourceTelemetryDataValue(ResourceTelemetryData resourceTelemetryData,
        TelemetryDataRowRestApiContract[]? previousTelemetryDataValues,
        TelemetryDataRowRestApiContract[]? currentTelemetryDataValues)
    {
        var previous = GetValue(previousTelemetryDataValues);
        var current = GetValue(currentTelemetryDataValues);

        // If the current set has no parseable pitch but the previous set had one, this counts as a
        // change, and Pitch is cleared to null.
        var hasChanged = HasValueChanged(previous, current);
        if (hasChanged)
        {
            // The change test uses the raw values, so -170 to 190 is a change even though both store
            // -170.
            resourceTelemetryData.Pitch = GetAngleValue(current);
        }

        return await Task.FromResult(new SetTelemetryResultContract(TelemetryDataKey, hasChanged));
    }
}
