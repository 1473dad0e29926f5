/*
 * Declares reads of resource telemetry data, either all records or one by telemetry id. Writes go
 * either by telemetry id or from an aware contract.
 */
using MiviZo.RestApi.Contracts.Resource;
using DomainServices.Contracts.Common;

namespace MiviZo.RestApi.Interfaces;

public interface IResourceTelemetryDataRestApiService
{
    Task<List<ResourceTelemetryDataRestApiContract>> Get();

    Task<ResourceTelemetryDataRestApiContract> Get(string telemetryId);

    Task<OperationResultContract> AddOrUpdateByTelemetryId(string telemetryId, ResourceTelemetryDataRestApiContract resourceTelemetryData);

    Task<OperationResultContract> AddOrUpdateAware(AwareRestApiContract contract);
}
