/*
 * Builds a VictimTelemetryContract from a telemetry id and its raw JSON text. The id is always
 * copied through. HasTelemetryData is false for null JSON; otherwise it is the negation of the
 * IsNullOrWhiteSpace extension check on the text.
 */
using DomainServices.Contracts.MapObjects.Victims;
using DomainServices.Interfaces.Victims;
using Common.Extensions;

namespace DomainServices.Services.Victims;

internal class VictimTelemetryContractCreator : IVictimTelemetryContractCreator
{
    public VictimTelemetryContract Create(string telemetryId, string telemetryDataJson)
    {
        return ((telemetryDataJson == null) ? new VictimTelemetryContract
        {
            HasTelemetryData = false,
            TelemetryId = telemetryId
        } : new VictimTelemetryContract
        {
            TelemetryId = telemetryId,
            HasTelemetryData = HasTelemetry(telemetryDataJson)
        });
    }

    private bool HasTelemetry(string telemetryDataJson)
    {
        return !telemetryDataJson.IsNullOrWhiteSpace();
    }
}
