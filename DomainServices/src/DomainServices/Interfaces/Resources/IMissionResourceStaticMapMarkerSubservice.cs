/*
 * Declares operations on a mission resource's static map markers: toggling their visibility,
 * deleting one marker by map id or all of them, and moving a marker. Deletions send no
 * notification unless sendNotification is passed as true.
 */
using DomainModel.Entitites;
using Common.Enums;
using DomainServices.Contracts.Mission.Resources;
using DomainServices.Dto.Resources;
using Common.Enums.EntityEnums;

namespace DomainServices.Interfaces.Resources;

public interface IMissionResourceStaticMapMarkerSubservice
{
    Task ChangeMissionMarkerStaticMapMarkerVisibility(MissionResource missionResource, bool isVisible);
    Task DeleteAllMissionResourceStaticMapMarkers(MissionResource missionResource, DateTime? dateDeleted = null, bool sendNotification = false);
    Task DeleteMissionResourceStaticMapMarker(MissionResource missionResource, Guid mapId, DateTime? dateDeleted = null, bool sendNotification = false);
    /// <summary>
    /// Unlike the other members, this one takes a marker DTO and a mission id rather than the
    /// entity, and the position source defaults to the enum's default value.
    /// </summary>
    Task UpdateMissionResourceStaticMapMarkerPosition(UpdateResourceMarkerDto dto, Guid missionId, DateTime? dateModified = null, ResourceDataSourceEnum mapPositionSource = default);
}
