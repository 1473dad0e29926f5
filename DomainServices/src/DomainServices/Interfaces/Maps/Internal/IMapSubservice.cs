/*
 * Groups the map operations used inside the domain services: creating, deleting and restoring
 * maps, reading and updating their properties, querying mission and linked maps, managing the
 * streaming mode, numbering maps, and fetching predefined and typed layers.
 */
using DomainModel.Entitites;
using DomainModel.Entitites.Maps;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Maps;
using DomainServices.Dto.Maps;
using Common.Enums.EntityEnums;

namespace DomainServices.Interfaces.Maps.Internal;

public interface IMapSubservice
{
    /// <summary>
    /// A caller may fix the new map's id and creation time through the optional arguments. The
    /// result is nullable, so callers must handle null.
    /// </summary>
    Task<MapInformationDto?> CreateMapAsync(MapDto mapDto, Guid? mapId = null, DateTime? dateCreated = null);

    Task DeleteMapAsync(Guid mapId, DateTime? dateDeleted = null);

    /// <summary>
    /// includeDeleted defaults to false, so deleted maps are left out unless the caller asks for
    /// them.
    /// </summary>
    Task<MapPropertiesDto> GetMapPropertiesAsync(Guid mapId, bool includeDeleted = false);

    Task UpdateMapPropertiesAsync(UpdateMapPropertiesDto mapProperties);

    /// <summary>
    /// The department station id is nullable, so the query can run without a station.
    /// </summary>
    Task<IEnumerable<Guid>> GetMissionMapIdsAsync(Guid missionId, Guid? userDepartmentStationId);

    Task<IEnumerable<MapPropertiesDto>> GetMissionUserMaps(Guid missionId, Guid userId);

    Task<IEnumerable<Guid>> GetLinkingMapIdsAsync(Guid mapId);

    Task<bool> HasStreamEnabledAsync(Guid mapId);

    Task<MapStreamingMode> GetStreamingModeAsync(Guid mapId);

    Task SetStreamingModeAsync(Guid mapId, MapStreamingMode streamMode);

    Task<string> GetNextMapNumber(Guid missionId);

    Task RestoreMapAsync(Guid mapId);

    Task<IEnumerable<Guid>> GetMissionDeletedMapIdsAsync(Guid missionId);

    Task UpdateMissionMapsCreatorDepartmentAsync(Guid missionId);

    Task<IEnumerable<DepartmentStation>> GetDepartmentsWhichStreamsAnyMap(Guid mapId, Guid missionId, Guid? userDepartmentStationId);

    /// <summary>
    /// Takes both an optional user department station and an optional department station, together
    /// with sorting and filtering options.
    /// </summary>
    Task<IEnumerable<Map>> GetMissionMapsForLayersAsync(Guid mapId, Guid missionId,
        Guid? userDepartmentStationId, Guid? departmentStationId, SortingFilterContract sortingFilter);

    Task<IEnumerable<MapPredefinedLayer>> GetPredefinedLayersAsync(Guid mapId);

    Task<IEnumerable<MapPredefinedLayer>> GetPredefinedCockpitLayersAsync();

    Task<MapPredefinedLayer> GetHydrantsLayerAsync();

    Task<MapPredefinedLayer> GetGridLayerAsync();

    /// <summary>
    /// The caller supplies the modification time stamped on the processed map.
    /// </summary>
    Task SetMapProcessed(Guid mapId, DateTime dateModified);

    Task<List<object>> GetMapLayersDataByType(MapLayerType layerType);

    public Task AddMapAsync(Map map);
}
