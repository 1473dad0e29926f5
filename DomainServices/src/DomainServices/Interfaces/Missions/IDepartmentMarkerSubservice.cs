/*
 * Declares department map-marker operations: reading current markers and sending update or delete
 * notifications for a set of department ids in a mission.
 */
using DomainModel.Entitites;
using DomainServices.Dto.Missions;

namespace DomainServices.Interfaces.Missions
{
    public interface IDepartmentMarkerSubservice
    {
        Task<IEnumerable<DepartmentMarkerDto>> GetCurrentMarkersAsync();
        Task SendMarkerUpdatedNotificationAsync(IEnumerable<Guid?> departmentId, Guid missionId);
        /// <summary>
        /// Unlike the update notification, this also takes SiteId. The department ids are nullable
        /// Guids.
        /// </summary>
        Task SendMarkerDeletedNotificationAsync(IEnumerable<Guid?> departmentId, Guid missionId, Guid SiteId);
    }
}
