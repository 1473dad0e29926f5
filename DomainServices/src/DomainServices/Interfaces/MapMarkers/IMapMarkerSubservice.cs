/*
 * Internal map marker reads per mission, creation returning the new id, history entries, updates
 * and deletes. Timestamps are optional, and the history and notification flags default to true.
 */
using DomainServices.Dto.Damages;
using DomainServices.Dto.MapMarkers;

namespace DomainServices.Interfaces.MapMarkers;

internal interface IMapMarkerSubservice
{
    Task<IEnumerable<MapMarkerDto>> GetCurrentMarkersAsync(Guid missionId);
    Task<Guid> CreateMarkerAsync(CreateMapMarkerDto dto, DateTime? dateCreated = null);
    Task AddMarkerHistoryEntryAsync(Guid id, bool sendNotification = true);
    Task UpdateMarkerAsync(UpdateMapMarkerDto dto, DateTime? dateCreated = null, bool updateHistory = true);
    Task DeleteMarkerAsync(Guid id, DateTime? dateCreated = null);
}
