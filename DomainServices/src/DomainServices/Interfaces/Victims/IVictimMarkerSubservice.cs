/*
 * Victim marker operations: reading a mission's current markers, adding history entries, updating
 * markers, and deleting by victim id or by entity.
 */
using DomainModel.Entitites;
using DomainServices.Dto.Victims;

namespace DomainServices.Interfaces.Victims;

public interface IVictimMarkerSubservice
{
    Task<IEnumerable<VictimMarkerDto>> GetCurrentMarkersAsync(Guid missionId);

    /// <summary>
    /// sendNotification defaults to true, so callers must pass false to suppress a notification.
    /// </summary>
    Task AddMarkerHistoryEntryAsync(Guid victimId, bool sendNotification = true);

    /// <summary>
    /// updateHistory defaults to true; dateModified defaults to null.
    /// </summary>
    Task UpdateMarkerAsync(UpdateVictimMarkerDto dto, DateTime? dateModified = null, bool updateHistory = true);

    Task DeleteMarkerAsync(Guid victimId);

    Task DeleteMarkerAsync(Victim victim);
}
