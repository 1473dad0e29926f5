/*
 * Internal contract for organogram area map markers: reading current markers per mission, adding
 * history entries, and updating or deleting markers with optional dates.
 */
using DomainServices.Dto.OrganogramAreas;
using DomainModel.Entitites;

namespace DomainServices.Interfaces.OrganogramAreas;

internal interface IOrganogramAreaMarkerSubservice
{
    Task<IEnumerable<OrganogramAreaMarkerDto>> GetCurrentMarkersAsync(Guid missionId);
    Task AddMarkerHistoryEntryAsync(Guid organogramAreaId, bool sendNotification = true);
    /// <summary>
    /// updateHistory defaults to true, and the modification date defaults to null when omitted.
    /// </summary>
    Task UpdateMarkerAsync(UpdateOrganogramAreaMarkerDto dto, DateTime? dateModified = null, bool updateHistory = true);
    Task DeleteMarkerAsync(Guid organogramAreaId, DateTime? dateDeleted = null);
    /// <summary>
    /// Deletion is offered both by area id and by a loaded OrganogramArea entity, each with an
    /// optional date.
    /// </summary>
    Task DeleteMarkerAsync(OrganogramArea organogramArea, DateTime? dateDeleted = null);
}
