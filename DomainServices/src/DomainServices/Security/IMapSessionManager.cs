/*
 * Map session manager: it tracks, per map, the current editing user and the current viewers within
 * a site and mission. Most setters and clearers come in pairs, an async call plus a synchronous
 * FromEvent variant taking a MapSessionUpdateContract, alongside publishing and merging the
 * session dictionary. All Try methods except TryMergeMapSessionDictinary report success as a bool.
 */
using Contracts.Maps;
using DomainServices.Contracts.Security;
using DomainServices.Dto.Security;

namespace DomainServices.Security;

public interface IMapSessionManager
{
    Task<MapCurrentUserContract?> GetMapCurrentUser(Guid mapId);
    Task<IEnumerable<MapCurrentUserContract>> GetMissionMapsCurrentUsers(Guid missionId);
    Task<List<MapCurrentUserContract>> GetMissionMapsCurrentStreamUsers(Guid missionId);
    /// <summary>
    /// previousUserId is nullable here, whereas the three-argument TryClearMapCurrentUserId
    /// overload requires it.
    /// </summary>
    Task<bool> TrySetMapCurrentUserId(Guid siteId, Guid missionId, Guid mapId, Guid userId, Guid? previousUserId, bool isMapSupportingGeolocation);
    bool TrySetMapCurrentUserIdFromEvent(MapSessionUpdateContract contract);
    /// <summary>
    /// Synchronous and without an event-driven counterpart, unlike the other clearers.
    /// </summary>
    bool TryClearMapViewerCurrentUserId(Guid siteId, Guid mapId);
    Task<bool> TryClearMapCurrentUserId(Guid siteId, Guid mapId);
    bool TryClearMapCurrentUserIdFromEvent(MapSessionUpdateContract contract);
    Task<bool> TryClearMapCurrentUserId(Guid siteId, Guid mapId, Guid previousUserId);
    List<Guid> GetUserMapsInViewMode(Guid userId, Guid missionId);
    Task<bool> TrySetMapCurrentViewerId(Guid siteId, Guid missionId, Guid mapId, Guid userId, bool isMapSupportingGeolocation);
    bool TrySetMapCurrentViewerIdFromEvent(MapSessionUpdateContract contract);

    Task<bool> TryClearMapCurrentViewers(Guid missionId, Guid mapId);
    bool TryClearMapCurrentViewersFromEvent(MapSessionUpdateContract contract);
    Task<bool> TryClearMapCurrentViewerId(Guid missionId, Guid mapId, Guid userId);

    bool TryClearMapCurrentViewerIdFromEvent(MapSessionUpdateContract contract);
    UserMapAccessInfoDto GetUserAllMapsInfo(Guid userId, Guid missionId);

    IEnumerable<ExistingMapCurrentUserContract> GetEditedMaps(Guid siteId);
    /// <summary>
    /// Returns a nullable bool, so callers must handle null besides true and false; one overload
    /// omits the user id.
    /// </summary>
    Task<bool?> CheckMapGeolocationSupportAsync(Guid missionId, Guid mapId, Guid userId);
    Task<bool?> CheckMapGeolocationSupportAsync(Guid missionId, Guid mapId);
    IList<Guid> GetAllMapViewers(Guid missionId, Guid mapId, Guid siteId);
    Task PublishMapSessionUpdateDictinaryEvent(string destination);
    void TryMergeMapSessionDictinary(MapSessionUpdateContract contract);

    List<Guid> GetMapEditors(Guid mapId);
}
