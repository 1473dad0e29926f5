/*
 * Manages maps stored through a generic repository: it creates them, edits their properties and
 * streaming mode, soft-deletes and restores them by setting or clearing DeleteDate, and answers
 * mission-scoped queries. Many lookups skip maps whose DeleteDate is set. The rest, such as
 * restore, numbering and processing, match maps whatever their DeleteDate. Department visibility
 * is decided by comparing a map's CreatorDepartmentId with the caller's department, together with
 * the IsAccessibleInOtherDepartments flag. The current user session supplies creator data for new
 * maps. Predefined layers and stored layer JSON are read through separate repositories.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Threading.Tasks;
using Common.Enums.EntityEnums;
using DomainModel.Entitites;
using DomainModel.Entitites.Maps;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Maps;
using DomainServices.Dto.Maps;
using DomainServices.Interfaces.Maps.Internal;
using DomainServices.Security.Sessions;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.EntityFrameworkCore;
using Newtonsoft.Json;

namespace DomainServices.Services.Maps.Internal
{
    /// <summary>
    /// Holds no state of its own beyond the injected repositories and session manager, so every
    /// call reads and writes the store directly.
    /// </summary>
    public class MapSubservice : IMapSubservice
    {
        private readonly IRepository<Map> mapRepository;
        private readonly IRepository<MapLinkedMap> mapLinkedMapRepository;
        private readonly IUserSessionManager userSessionManager;
        private readonly IRepository<Mission> missionRepository;
        private readonly IRepository<MapPredefinedLayer> mapPredefinedLayerRepository;
        private readonly IRepository<MapLayer> mapLayerRepository;

        public MapSubservice(
            IRepository<Map> mapRepository,
            IRepository<MapLinkedMap> mapLinkedMapRepository,
            IUserSessionManager userSessionManager,
            IRepository<Mission> missionRepository,
            IRepository<MapPredefinedLayer> mapPredefinedLayerRepository,
            IRepository<MapLayer> mapLayerRepository
        )
        {
            this.mapRepository = mapRepository;
            this.mapLinkedMapRepository = mapLinkedMapRepository;
            this.userSessionManager = userSessionManager;
            this.missionRepository = missionRepository;
            this.mapPredefinedLayerRepository = mapPredefinedLayerRepository;
            this.mapLayerRepository = mapLayerRepository;
        }

        /// <summary>
        /// Builds the entity from the DTO and stamps the creator and timestamps. An explicit mapId
        /// or dateCreated then overrides the generated Id and both dates. Without dateCreated, the
        /// two dates come from separate UtcNow reads, so DateCreated and DateModified can differ by
        /// a few ticks.
        /// </summary>
        public async Task<MapInformationDto> CreateMapAsync(MapDto mapDto, Guid? mapId = null, DateTime? dateCreated = null)
        {
            if (mapDto == null)
            {
                throw new ArgumentNullException(nameof(mapDto));
            }
            
            var map = mapDto.ToEntity();

            // Requires mapDto to yield a non-null Name, because FillBasicMapProperties trims it.
            map = await this.FillBasicMapProperties(map);
            map.Id = mapId ?? Guid.NewGuid();
            map.DateCreated = dateCreated ?? DateTime.UtcNow;
            map.DateModified = dateCreated ?? DateTime.UtcNow;
            
            return new MapInformationDto(await this.mapRepository.AddAsync(map), map.DateCreated);
        }

        public async Task AddMapAsync(Map map)
        {
            await this.mapRepository.AddAsync(map);
        }

        public async Task<MapStreamingMode> GetStreamingModeAsync(Guid mapId)
        {
            // Soft-deleted maps are excluded from this lookup.
            var map = await this.mapRepository.GetSingleAsync(m => m.Id == mapId && !m.DeleteDate.HasValue);
            return map.StreamingMode;
        }
        
        public async Task SetStreamingModeAsync(Guid mapId, MapStreamingMode streamMode)
        {
            var map = await this.mapRepository.GetSingleAsync(m => m.Id == mapId && !m.DeleteDate.HasValue);
            map.StreamingMode = streamMode;
            // Changing the mode counts as a modification, so DateModified is bumped.
            map.DateModified = DateTime.UtcNow;
            await this.mapRepository.UpdateAsync(map);
        }
        
        /// <summary>
        /// When includeDeleted is true, the DeleteDate part of the predicate is always true, so a
        /// soft-deleted map can still be returned. The Mission navigation is loaded for the DTO.
        /// </summary>
        public async Task<MapPropertiesDto> GetMapPropertiesAsync(Guid mapId, bool includeDeleted = false)
        {
            var map = await this.mapRepository
                .GetMany(m => m.Id == mapId && (!m.DeleteDate.HasValue || includeDeleted))
                .Include(m => m.Mission)
                .FirstOrDefaultAsync();
            return new MapPropertiesDto(map);
        }
        
        public async Task<bool> HasStreamEnabledAsync(Guid mapId)
        {
            var streamMode = await this.GetStreamingModeAsync(mapId);
            // Every mode other than Disabled counts as streaming.
            return streamMode != MapStreamingMode.Disabled;
        }
        
        /// <summary>
        /// Name and the three ArcGIS publication fields are always overwritten, including with
        /// null. IsAccessibleInOtherDepartments and DateModified change only when the DTO supplies
        /// them. DateModified is therefore not bumped automatically.
        /// </summary>
        public async Task UpdateMapPropertiesAsync(UpdateMapPropertiesDto mapProperties)
        {
            if (mapProperties == null)
            {
                throw new ArgumentNullException(nameof(mapProperties));
            }

            var map = await this.mapRepository.GetSingleAsync(m => m.Id == mapProperties.MapId && !m.DeleteDate.HasValue);
            
            map.Name = mapProperties.Name;
            if (mapProperties.IsAccessibleInOtherDepartments.HasValue)
            {
                map.IsAccessibleInOtherDepartments = mapProperties.IsAccessibleInOtherDepartments.Value;
            }

            map.IsPublicationToArcgisEnabled = mapProperties.IsPublicationToArcgisEnabled;
            map.PublicationToArcgisPortalGroupsIds = mapProperties.PublicationToArcgisPortalGroupsIds;
            map.PublicationToArcgisPortalItemName = mapProperties.PublicationToArcgisPortalItemName;
            
            if (mapProperties.DateModified.HasValue)
            {
                map.DateModified = mapProperties.DateModified.Value;
            }

            await this.mapRepository.UpdateAsync(map);
        }

        /// <summary>
        /// Soft delete: the row stays and only DeleteDate is set, defaulting to now. Because the
        /// lookup ignores maps that are already deleted, an existing DeleteDate is never replaced
        /// through this path.
        /// </summary>
        public async Task DeleteMapAsync(Guid mapId, DateTime? dateDeleted = null)
        {
            var map = await this.mapRepository.GetSingleAsync(m => m.Id == mapId && !m.DeleteDate.HasValue);
            map.DeleteDate = (dateDeleted ?? DateTime.UtcNow);
            await this.mapRepository.UpdateAsync(map);
        }

        /// <summary>
        /// Looks the map up by id alone, so it finds soft-deleted maps. Clearing DeleteDate makes
        /// them visible again to the filtered queries; DateModified is left unchanged.
        /// </summary>
        public async Task RestoreMapAsync(Guid mapId)
        {
            var map = await this.mapRepository.GetSingleByIdAsync(mapId);
            map.DeleteDate = null;
            await this.mapRepository.UpdateAsync(map);
        }
        
        public async Task<IEnumerable<Guid>> GetMissionDeletedMapIdsAsync(Guid missionId)
        {
            return await this.mapRepository
                .GetMany(x => x.MissionId == missionId && x.DeleteDate.HasValue)
                .Select(x => x.Id)
                .ToListAsync();
        }
        
        /// <summary>
        /// With no department, all non-deleted mission maps are returned. Otherwise a map is
        /// included if the department created it, is the mission's main department, or the map is
        /// shared. For example, a map created by department B and not shared is visible to A only
        /// when A is the mission's main department.
        /// </summary>
        public async Task<IEnumerable<Guid>> GetMissionMapIdsAsync(Guid missionId, Guid? userDepartmentStationId)
        {
            if (!userDepartmentStationId.HasValue)
            {
                return await GetMissionMapIdsAsync(missionId);
            }

            return await this.GetMissionMapsQuery(missionId)
                .Where(d => d.CreatorDepartmentId == userDepartmentStationId || d.Mission.MainDepartmentStationId == userDepartmentStationId || d.IsAccessibleInOtherDepartments)
                .Select(x => x.Id)
                .ToListAsync();
        }
        
        /// <summary>
        /// Returns only the non-deleted maps in the mission that userId created.
        /// </summary>
        public async Task<IEnumerable<MapPropertiesDto>> GetMissionUserMaps(Guid missionId, Guid userId)
        {
            var query = await this.mapRepository
                .GetMany(m => m.MissionId == missionId && m.CreatorUserId == userId && !m.DeleteDate.HasValue)
                .Select(m => new MapPropertiesDto(m))
                .ToListAsync();
            return query;
        }
        
        /// <summary>
        /// Overload without the department filter, used when the caller has no department.
        /// </summary>
        private async Task<IEnumerable<Guid>> GetMissionMapIdsAsync(Guid missionId)
        {
            return await this.GetMissionMapsQuery(missionId)
                .Select(m => m.Id)
                .ToListAsync();
        }
        
        /// <summary>
        /// Shared base query for the mission listings: the mission's maps without soft-deleted
        /// ones.
        /// </summary>
        private IQueryable<Map> GetMissionMapsQuery(Guid missionId)
        {
            return this.mapRepository.GetMany(m => m.MissionId == missionId && !m.DeleteDate.HasValue);
        }
        
        /// <summary>
        /// Reverse lookup over MapLinkedMap rows: returns the MapId of each row whose ElementsMapId
        /// equals mapId.
        /// </summary>
        public async Task<IEnumerable<Guid>> GetLinkingMapIdsAsync(Guid mapId)
        {
            return await this.mapLinkedMapRepository
                .GetMany(m => m.ElementsMapId == mapId)
                .Select(m => m.MapId)
                .ToListAsync();
        }
        
        /// <summary>
        /// Stamps creator department and user from the current session, with both dates set to the
        /// same instant. CreateMapAsync may then overwrite those dates.
        /// </summary>
        private async Task<Map> FillBasicMapProperties(Map entity)
        {
            var now = DateTime.UtcNow;
            var currentUser = await this.userSessionManager.GetCurrentUserSession();
            entity.Name = entity.Name.Trim();
            entity.CreatorDepartmentId = currentUser.DepartmentStationId;
            entity.CreatorUserId = currentUser.UserId;
            entity.DateCreated = now;
            entity.DateModified = now;
            return entity;
        }
        
        public async Task<string> GetNextMapNumber(Guid missionId)
        {
            // The count includes soft-deleted maps, so numbers are not reused after a deletion.
            // For example, a mission with three maps, one of them deleted, yields "4".
            var numberOfMissionElements = await this.mapRepository.GetMany(x => x.MissionId == missionId).CountAsync() + 1;
            return numberOfMissionElements.ToString();
        }

        /// <summary>
        /// Moves every map of the mission, deleted ones included, to the mission's main department.
        /// If the mission has no main department, nothing changes.
        /// </summary>
        public async Task UpdateMissionMapsCreatorDepartmentAsync(Guid missionId)
        {
            var mission = await this.missionRepository.GetSingleByIdAsync(missionId);
            if (!mission.MainDepartmentStationId.HasValue)
            {
                return;
            }

            foreach (var map in await this.mapRepository.GetMany(m => m.MissionId == missionId).ToListAsync())
            {
                map.CreatorDepartmentId = mission.MainDepartmentStationId;
                map.DateModified = DateTime.UtcNow;

                // Each map is saved with its own update call inside the loop.
                await this.mapRepository.UpdateAsync(map);
            }
        }

        /// <summary>
        /// Loads the mission's other non-deleted maps, with CreatorDepartment eagerly included; the
        /// rest of the filtering runs in memory.
        /// </summary>
        public async Task<IEnumerable<DepartmentStation>> GetDepartmentsWhichStreamsAnyMap(Guid mapId, Guid missionId, Guid? userDepartmentStationId)
        {
            var streamedMissionMaps = await this.mapRepository
                .GetMany(m => m.MissionId == missionId && !m.DeleteDate.HasValue && m.Id != mapId, nameof(Map.CreatorDepartment)).ToListAsync();

            // With a department, a map counts if that department created it or it is shared, and
            // in every case it must be streaming. The mission's main department plays no part
            // here.
            var filteredMissionMaps = userDepartmentStationId.HasValue
                ? (streamedMissionMaps.Where(m =>
                    (m.CreatorDepartmentId == userDepartmentStationId.Value ||
                     m.IsAccessibleInOtherDepartments)
                    && m.StreamingMode != MapStreamingMode.Disabled)).ToList()
                : streamedMissionMaps.Where(m => m.StreamingMode != MapStreamingMode.Disabled).ToList();

            // Keeps one map per creator department, so each department appears once in the result.
            var missionMapsGroupedByDepartmentId = filteredMissionMaps
                .GroupBy(m => m.CreatorDepartmentId)
                .Select(m => m.First()).ToList();
                
            // Maps without a loaded creator department are dropped.
            return missionMapsGroupedByDepartmentId
                .Where(m => m.CreatorDepartment != null)
                .Select(m => m.CreatorDepartment).ToList();
        }
        
        /// <summary>
        /// mapId itself is always excluded, and only streaming maps qualify. With neither
        /// department, all of them are returned. With only userDepartmentStationId, maps that
        /// department created or that are shared are returned. Otherwise, maps of
        /// departmentStationId are returned, but only shared ones when it differs from the caller's
        /// department. A null user department with a set departmentStationId falls into that last
        /// case.
        /// </summary>
        public async Task<IEnumerable<Map>> GetMissionMapsForLayersAsync(Guid mapId, Guid missionId, Guid? userDepartmentStationId, Guid? departmentStationId, SortingFilterContract sortingFilter)
        {
            Expression<Func<Map, bool>> filter = userDepartmentStationId == null && departmentStationId == null
                ? (m => m.StreamingMode != MapStreamingMode.Disabled && m.Id != mapId)
                : ((userDepartmentStationId != null && departmentStationId == null)
                    ? (m => (m.CreatorDepartmentId == userDepartmentStationId.Value || m.IsAccessibleInOtherDepartments)
                            && m.StreamingMode != MapStreamingMode.Disabled && m.Id != mapId)
                    : ((userDepartmentStationId != departmentStationId)
                        ? (m => m.CreatorDepartmentId == departmentStationId.Value
                               && m.IsAccessibleInOtherDepartments && m.StreamingMode != MapStreamingMode.Disabled && m.Id != mapId)
                        : (m => m.CreatorDepartmentId == departmentStationId.Value
                               && m.StreamingMode != MapStreamingMode.Disabled && m.Id != mapId)));

            // Only "title" and "modified" choose a sort property; any other value leaves the
            // result unsorted.
            string sortingPropertyName = sortingFilter.SortBy switch
            {
                "title" => nameof(Map.Name),
                "modified" => nameof(Map.DateModified),
                _ => string.Empty
            };

            if (string.IsNullOrWhiteSpace(sortingPropertyName))
            {
                return await this.GetMissionMapsQuery(missionId)
                    .Where(filter)
                    .ToListAsync();
            }
            // The property is resolved by reflection, and reflection calls cannot be translated to
            // SQL. The ordering therefore runs in memory after AsAsyncEnumerable streams the
            // filtered rows.
            var sortingProperty = typeof(Map).GetProperty(sortingPropertyName,
                BindingFlags.IgnoreCase | BindingFlags.Instance | BindingFlags.Public);
            // Only the exact string "asc" sorts ascending; any other direction sorts descending.
            if (sortingFilter.SortingDirection == "asc")
            {
                return await this.GetMissionMapsQuery(missionId)
                    .Where(filter)
                    .AsAsyncEnumerable()
                    .OrderBy(x => sortingProperty.GetValue(x, null))
                    .ToListAsync();
            }
            return await this.GetMissionMapsQuery(missionId)
                .Where(filter)
                .AsAsyncEnumerable()
                .OrderByDescending(x => sortingProperty.GetValue(x, null))
                .ToListAsync();
                
        }

        /// <summary>
        /// Layers are offered only while the map is unprocessed and supports geolocation.
        /// SetMapProcessed ends this, after which an empty sequence is returned. Hydrant and grid
        /// layers are excluded, and a layer needs either a Visible value or automatic loading.
        /// </summary>
        public async Task<IEnumerable<MapPredefinedLayer>> GetPredefinedLayersAsync(Guid mapId)
        {
            var map = await this.mapRepository.GetSingleByIdAsync(mapId);

            if (!map.WasProcessed && map.IsMapSupportingGeolocation)
            {
                return await this.mapPredefinedLayerRepository.GetMany(m =>
                    m.LayerType != PredefinedMapLayerTypeEnum.Hydrants &&
                    m.LayerType != PredefinedMapLayerTypeEnum.GridLayer &&
                    (m.Visible != null || m.LoadAutomaticallyOnMap) &&
                    m.DeleteDate == null).ToListAsync();
            }

            return Enumerable.Empty<MapPredefinedLayer>();
        }

        /// <summary>
        /// Same layer filter as GetPredefinedLayersAsync, restricted to cockpit layers and
        /// independent of any map.
        /// </summary>
        public async Task<IEnumerable<MapPredefinedLayer>> GetPredefinedCockpitLayersAsync()
        {
            return await this.mapPredefinedLayerRepository.GetMany(m =>
                m.LayerType != PredefinedMapLayerTypeEnum.Hydrants &&
                m.LayerType != PredefinedMapLayerTypeEnum.GridLayer &&
                (m.Visible != null || m.LoadAutomaticallyOnMap) &&
                m.DeleteDate == null &&
                m.IsCockpitLayer).ToListAsync();
        }

        /// <summary>
        /// Hydrant and grid layers are fetched singly here because the layer lists above exclude
        /// them.
        /// </summary>
        public async Task<MapPredefinedLayer> GetHydrantsLayerAsync()
        {
            return await this.mapPredefinedLayerRepository.GetFirstOrDefaultAsync(m => m.LayerType == PredefinedMapLayerTypeEnum.Hydrants);
        }
        
        public async Task<MapPredefinedLayer> GetGridLayerAsync()
        {
            return await this.mapPredefinedLayerRepository.GetFirstOrDefaultAsync(m => m.LayerType == PredefinedMapLayerTypeEnum.GridLayer);
        }

        /// <summary>
        /// Each stored JsonData string is deserialized into a dictionary. With Newtonsoft, nested
        /// JSON objects and arrays become JToken values inside it.
        /// </summary>
        public async Task<List<object>> GetMapLayersDataByType(MapLayerType layerType)
        {
            var layersData = await mapLayerRepository
                .GetMany(m => m.LayerType == layerType && m.JsonData != null)
                .Select(m => m.JsonData)
                .ToListAsync();

            return layersData
                .Select(data => (object)JsonConvert.DeserializeObject<Dictionary<string, object>>(data))
                .ToList();
        }

        /// <summary>
        /// Sets WasProcessed, which makes later GetPredefinedLayersAsync calls for this map return
        /// no layers. The lookup is by id only, so deleted maps can be marked too.
        /// </summary>
        public async Task SetMapProcessed(Guid mapId, DateTime dateModified)
        {
            var map = await this.mapRepository.GetSingleByIdAsync(mapId);
            map.WasProcessed = true;
            map.DateModified = dateModified;
            await this.mapRepository.UpdateAsync(map);
        }
    }
}
