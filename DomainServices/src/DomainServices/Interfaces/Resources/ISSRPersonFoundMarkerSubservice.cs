/*
 * Declares marker notifications for SSR results, for one result or a batch, and a listing of a
 * mission's person-found marker DTOs.
 */
using DomainModel.Entitites;
using DomainServices.Dto.Resources;

namespace DomainServices.Interfaces.Resources;

public interface ISSRPersonFoundMarkerSubservice
{
    Task SendMarkerDeletedNotification(MissionResourceSSRResult ssrResult);
    Task SendMarkerUpdatedNotification(MissionResourceSSRResult ssrResult);

    Task<IEnumerable<SSRPersonFoundMarkerDto>> GetAll(Guid missionId);
    Task SendMarkerDeletedNotification(IEnumerable<MissionResourceSSRResult> ssrResults);
}
