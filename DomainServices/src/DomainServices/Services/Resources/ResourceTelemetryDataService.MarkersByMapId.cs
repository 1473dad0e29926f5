/*
 * Turns mission resources into map marker DTOs. GetResourceDtoQuery builds a query from the
 * resources and the map id, and that query's results are loaded with one awaited ToListAsync call.
 * If any rows come back, a single HIFLD airport record count becomes a flag. Each loaded row is
 * then mapped to a marker together with that flag and the map's geolocation setting.
 */
using Common.Enums;
using Common.Enums.EntityEnums;
using DomainModel.Entitites;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Mission.Resources;
using Microsoft.EntityFrameworkCore;
using DomainServices.Dto.Resources;
using DomainServices.Interfaces.Administration.Common;
using DomainServices.Interfaces.Resources;
using DomainServices.Interfaces.Synchronization.Administration;
using Microsoft.Extensions.Caching.Memory;

namespace DomainServices.Services.Resources
{
    public partial class ResourceTelemetryDataService : IResourceTelemetryDataService, ISynchronizedAdministrativeEntityService<
        ResourceTelemetryDataContract, ResourceTelemetryDataContract, ListIdsContract>, IAddableEntityService<ResourceTelemetryDataContract>, IEditableEntityService<ResourceTelemetryDataContract>
    {
        /// <summary>
        /// Optimized version using DTO projection.
        /// This eliminates the N+1 query problem by fetching all data in a single query.
        /// </summary>
        public async Task<List<ResourceMarkerDto>> GetResourceEntitiesByMapIdOptimizedAsync(
            IQueryable<MissionResource> missionResources, Guid? mapId, bool isMapSupportingGeolocation)
        {
            var resourceDtoQuery = GetResourceDtoQuery(missionResources, mapId);

            // Runs the composed query once, loading every row in one round trip.
            var resources = await resourceDtoQuery.ToListAsync();

            // Returning early also skips the HIFLD count query when there is nothing to map.
            if (!resources.Any())
                return new List<ResourceMarkerDto>();

            // Set HIFLD availability flag
            var hifldRetriever = MapAndLayerRetrieverMapper.Instance.Map<MapAndLayerRetriever<HIFLDAirportsResource>>(
                null);
            // Counted once and shared by every marker, rather than queried per resource.
            var hifldFlag = await hifldRetriever.RecordCount() > 0;

            var resourceMarkers = new List<ResourceMarkerDto>();

            foreach (var resource in resources)
            {
                // Each mapping is awaited before the next, so markers keep the result order. The
                // fixed trailing arguments are identical for all markers.
                resourceMarkers.Add(await ResourceMarkerDtoMapper.Instance.MapAsync<ResourceDtoResult, ResourceMarkerDto>(new ResourceDtoResult(
                    resource,
                    isMapSupportingGeolocation,
                    hifldFlag,
                    false,
                    mapId,
                    0.0,
                    null,
                    null)));
            }

            return resourceMarkers;
        }
    }

}
