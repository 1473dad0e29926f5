/*
 * Reads and writes a victim position addressed by a telemetry id string, where the write either
 * adds or updates.
 */
using MiviZo.RestApi.Contracts.Victim;
using DomainServices.Contracts.Common;

namespace MiviZo.RestApi.Interfaces;

public interface IVictimPositionRestApiService
{
    Task<VictimPositionRestApiContract> GetByResourceTelemetryId(string telemetryId);
    Task<OperationResultContract> AddOrUpdateByTelemetryId(VictimPositionRestApiContract contract, string telemetryId);
}
