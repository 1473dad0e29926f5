/*
 * Declares a synchronized administrative service for resource telemetry data that can also add and
 * edit entries. It adds telemetry lookups, marker and resource DTO projections, and the assignment
 * of aware mappings.
 */
using DomainModel.Entitites;
using DomainServices.Contracts.Administration.Resources;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Mission.Resources;
using DomainServices.Dto.Mission.Resources;
using DomainServices.Dto.Resources;
using DomainServices.Interfaces.Administration.Common;
using DomainServices.Interfaces.Synchronization.Administration;

namespace DomainServices.Interfaces.Resources;

public interface IResourceTelemetryDataService : ISynchronizedAdministrativeEntityService<ResourceTelemetryDataContract, ResourceTelemetryDataContract, ListIdsContract>,
    IAddableEntityService<ResourceTelemetryDataContract>, IEditableEntityService<ResourceTelemetryDataContract>

{
    /// <summary>
    /// The result is nullable, so callers must handle a missing entry.
    /// </summary>
    Task<ResourceTelemetryDataContract?> GetResourceTelemetryData(string telemetryId);
    /// <summary>
    /// Takes an IQueryable, so the caller can compose filters before the query runs.
    /// </summary>
    Task<List<ResourceMarkerDto>> GetResourceMarkerDtos(IQueryable<MissionResource> missionResources, Guid? mapId, bool isMapSupportingGeolocation);

    Task<List<ResourceMarkerDto>> GetResourceMarkerDtos(IQueryable<Resource> resources);

    Task<List<GetResourceDto>> GetResourceDtos(IQueryable<MissionResource> missionResources);

    Task<List<AwareMappingContract>> GetAwareMappings();
    /// <summary>
    /// A null mappingId is accepted by the signature.
    /// </summary>
    Task UpdateAwareMappingForResource(Guid resourceId, Guid? mappingId);
    Task ClearAwareResourceAssign(Guid resourceId);
}
