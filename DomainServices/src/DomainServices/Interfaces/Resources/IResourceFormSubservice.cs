/*
 * Declares reading a mission's resource form and one resource's edit form. The edit form takes an
 * ignorePermissions flag that defaults to false.
 */
using DomainServices.Contracts.Mission.Resources;

namespace DomainServices.Interfaces.Resources;

public interface IResourceFormSubservice
{
    Task<MissionResourceFormContract> GetForm(Guid missionId);
    Task<EditMissionResourceFormContract> GetEditForm(Guid missionId, Guid resourceId, bool ignorePermissions = false);
}
