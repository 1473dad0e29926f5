/*
 * Copies a vital data status code from the current telemetry rows onto the resource and reports a
 * change under the vital data status key. Unlike the orientation handlers, a missing or
 * unparseable current value never counts as a change, so the stored status is kept.
 */
using System.Linq;
using System.Threading.Tasks;
using MiviZo.RestApi.Contracts.Resource;
using Common;
using Common.Enums;
using DomainModel.Entitites;
using DomainServices.Contracts.Telemetry;
using Common.Enums.EntityEnums;

namespace DomainServices.Services.Telemetry.TelemetryDataExtension;

public class TelemetryDataVitalDataStatus : ITelemetryExtendedValue
{
    public static ProcessableTelemetryDataKey TelemetryDataKey => ProcessableTelemetryDataKey.VitalDataStatus;

    public Task Handle(ResourceTelemetryData resourceTelemetryData, TelemetryDataRowRestApiContract[] telemetryDataValues) =>
        Task.CompletedTask;

    public async Task<SetTelemetryResultContract> SetResourceTelemetryDataValue(ResourceTelemetryData resourceTelemetryData,
        TelemetryDataRowRestApiContract[]? previousTelemetryDataValues,
        TelemetryDataRowRestApiContract[]? currentTelemetryDataValues)
    {
        var previous = GetValue(previousTelemetryDataValues);
        var current = GetValue(currentTelemetryDataValues);

        // Example: previous 2 and current null give no change; previous null and current 2 give a
        // change and store 2.
        var hasChanged = current != null && current != previous;

        if (hasChanged)
        {
            resourceTelemetryData.VitalDataStatus = current;
        }

        return await Task.FromResult(new SetTelemetryResultContract(TelemetryDataKey, hasChanged));
    }

    public TelemetryDataVitalDataStatusEnum? GetValue(TelemetryDataRowRestApiContract[]? telemetryDataValues)
    {
        var propertyName = TelemetryDataKey.GetDescription();

        if (telemetryDataValues == null)
            return null;

        // Names are matched without regard to case by upper-casing both sides, and the first match
        // wins.
        var vitalDataStatus =
            telemetryDataValues.FirstOrDefault(o => o.Name.ToUpper() == propertyName.ToUpper());

        // Any integer parses and is cast to the enum, even one that names no defined member; a
        // non-integer reads as null.
        if (vitalDataStatus != null && int.TryParse(vitalDataStatus.Value, out var vitalDataStatusValue))
        {
            return (TelemetryDataVitalDataStatusEnum)vitalDataStatusValue;
        }

        return null;
    }
}
