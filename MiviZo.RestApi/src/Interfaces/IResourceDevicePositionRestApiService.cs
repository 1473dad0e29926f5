/*
 * Extends the monitoring base service for resource device positions with members keyed by a
 * telemetry id string instead of a Guid. It offers one read and three writes.
 */
using MiviZo.RestApi.Contracts.Resource;
using MiviZo.RestApi.FilterModels;
using DomainServices.Contracts.Common;

namespace MiviZo.RestApi.Interfaces;

public interface IResourceDevicePositionRestApiService : IBaseMonitoringRestApiService<ResourceDevicePositionRestApiContract, ResourceDevicePositionFilterModel>
{
    Task<ResourceDevicePositionRestApiContract> GetByResourceTelemetryId(string telemetryId);

    Task<OperationResultContract> AddByResourceTelemetryId(ResourceDevicePositionRestApiContract contract, string telemetryId);

    /// <summary>
    /// Add, add-or-update and update exist as separate members for the same key, so the caller
    /// picks the write behaviour by choosing the member.
    /// </summary>
    Task<OperationResultContract> AddOrUpdateResourceByTelemetryId(ResourceDevicePositionRestApiContract contract, string telemetryId);

    Task<OperationResultContract> UpdateByResourceTelemetryId(ResourceDevicePositionRestApiContract contract, string telemetryId);
}
