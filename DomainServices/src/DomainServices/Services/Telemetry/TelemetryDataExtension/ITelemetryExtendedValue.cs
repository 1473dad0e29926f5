/*
 * Contract for a handler of one kind of telemetry value: Handle reacts to the stored data, and
 * SetResourceTelemetryDataValue compares previous and current rows and reports the outcome.
 */
using Common.Enums;
using MiviZo.RestApi.Contracts.Resource;
using DomainModel.Entitites;
using DomainServices.Contracts.Telemetry;

namespace DomainServices.Services.Telemetry.TelemetryDataExtension;

public interface ITelemetryExtendedValue
{
    Task Handle(ResourceTelemetryData resourceTelemetryData, TelemetryDataRowRestApiContract[] telemetryDataValues);
    Task<SetTelemetryResultContract> SetResourceTelemetryDataValue(ResourceTelemetryData resourceTelemetryData,
        TelemetryDataRowRestApiContract[] previousTelemetryDataValues,
        TelemetryDataRowRestApiContract[] currentTelemetryDataValues);

    /// <summary>
    /// Static, so implementers declare their own key rather than override this one.
    /// </summary>
    public static ProcessableTelemetryDataKey TelemetryDataKey { get; }
}
