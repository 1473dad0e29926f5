/*
 * Declares mission map-marker operations: reading the current markers and sending update or delete
 * notifications.
 */
using DomainModel.Entitites;
using DomainServices.Dto.Missions;

namespace DomainServices.Interfaces.Missions
{
    public interface IMissionMarkerSubservice
    {
        Task<IEnumerable<MissionMarkerDto>> GetCurrentMarkersAsync();
        /// <summary>
        /// Update and delete notifications each come in two overloads, taking either a mission id
        /// or a Mission entity.
        /// </summary>
        Task SendMarkerUpdatedNotificationAsync(Guid missionId);
        Task SendMarkerDeletedNotificationAsync(Guid missionId);
        Task SendMarkerDeletedNotificationAsync(DomainModel.Entitites.Mission mission);
        Task SendMarkerUpdatedNotificationAsync(DomainModel.Entitites.Mission mission);
    }
}
