/*
 * Contract for mission resource map markers: reading current markers, optionally separated, by
 * mission and map; adding history entries; updating, deleting and hiding markers; sending
 * notifications; and listing markers for a department. Many operations come in overloads that
 * identify the marker by mission resource id, by resource and mission ids, or by the
 * MissionResource entity.
 */
using Common.Enums;
using DomainServices.Dto.Resources;
using DomainModel.Entitites;
using EntityEnums = Common.Enums.EntityEnums;

namespace DomainServices.Interfaces.Resources;

public interface IMissionResourceMarkerSubservice
{
    /// <summary>
    /// Here mission and map ids are nullable and a geolocation flag is required, unlike the later
    /// overload that takes both ids as required Guids without the flag.
    /// </summary>
    Task<IEnumerable<ResourceMarkerDto>> GetCurrentMarkersAsync(Guid? missionId, Guid? mapId, bool isMapSupportingGeolocation);
    Task<IEnumerable<ResourceMarkerDto>> GetCurrentMarkersSeparatedAsync(Guid missionId, Guid? mapId, bool isMapSupportingGeolocation);
    Task AddMarkerHistoryEntryAsync(Guid missionResourceId, bool sendNotification = true);
    /// <summary>
    /// This overload names the marker by resource id plus mission id instead of a mission resource
    /// id.
    /// </summary>
    Task AddMarkerHistoryEntryAsync(Guid resourceId, Guid missionId, bool sendNotification = true);
    /// <summary>
    /// mapPositionSource defaults to Manual when omitted; the next overload adds the geolocation
    /// flag before the optional date.
    /// </summary>
    Task UpdateMarkerAsync(UpdateResourceMarkerDto dto, Guid missionId, DateTime? dateModified = null, EntityEnums.ResourceDataSourceEnum mapPositionSource = EntityEnums.ResourceDataSourceEnum.Manual);
    Task UpdateMarkerAsync(UpdateResourceMarkerDto dto, Guid missionId, bool isMapSupportingGeolocation, DateTime? dateModified = null, EntityEnums.ResourceDataSourceEnum mapPositionSource = EntityEnums.ResourceDataSourceEnum.Manual);
    Task DeleteMarkerAsync(Guid missionResourceId, DateTime? dateModified = null);
    /// <summary>
    /// This overload needs resource, mission and map ids plus the geolocation flag, besides the
    /// optional date.
    /// </summary>
    Task DeleteMarkerAsync(Guid resourceId, Guid missionId, Guid mapId, bool isMapSupportingGeolocation, DateTime? dateModified = null);
    Task DeleteMarkerAsync(MissionResource missionResource, DateTime? dateModified = null);
    Task ChangeMarkerVisibility(MissionResource missionResource, bool isVisible);
    Task<IEnumerable<ResourceMarkerDto>> GetCurrentMarkersAsync(Guid missionId, Guid mapId);
    Task<IEnumerable<ResourceMarkerDto>> GetCurrentMarkersSeparatedAsync(Guid missionId, Guid mapId);
    Task SendNotification(MissionResource missionResource);
    Task<IEnumerable<ResourceMarkerDto>> GetResourceMarkersForDepartmentAsync();
}
