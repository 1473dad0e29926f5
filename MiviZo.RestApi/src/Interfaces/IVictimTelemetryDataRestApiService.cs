/*
 * Declares reads of victim telemetry data, either all records or one by telemetry id, plus
 * add-or-update of one record by telemetry id.
 */
using MiviZo.RestApi.Contracts.Victim;
using DomainServices.Contracts.Common;

namespace MiviZo.RestApi.Interfaces;

public interface IVictimTelemetryDataRestApiService
{
    Task<List<VictimTelemetryDataRestApiContract>> Get();

    Task<VictimTelemetryDataRestApiContract> Get(string telemetryId);

    Task<OperationResultContract> AddOrUpdateByTelemetryId(string telemetryId, VictimTelemetryDataRestApiContract victimTelemetryData);
}
