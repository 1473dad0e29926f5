/*
 * Damage marker reads, history entries, updates and deletes. Delete accepts either a damage id or
 * a loaded Damage entity, and the timestamps are optional.
 */
using DomainModel.Entitites;
using DomainServices.Dto.Damages;

namespace DomainServices.Interfaces.Damages;

public interface IDamageMarkerSubservice
{
    Task<IEnumerable<DamageMarkerDto>> GetCurrentMarkersAsync(Guid missionId);
    Task AddMarkerHistoryEntryAsync(Guid damageId, bool sendNotification = true);
    Task UpdateMarkerAsync(UpdateDamageMarkerDto dto, DateTime? dateModified = null, bool updateHistory = true);
    Task DeleteMarkerAsync(Guid damageId, DateTime? dateModified = null);
    Task DeleteMarkerAsync(Damage damage, DateTime? dateModified = null);
}
