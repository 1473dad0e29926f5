/*
 * Declares the operations on a mission's checklists. These are listing them, listing templates and
 * roles, writing whole lists or single checklists, deleting, and copying from templates.
 */
using MiviZo.RestApi.Contracts.MissionCheckList;
using DomainServices.Contracts.Administration.CheckLists;
using DomainServices.Contracts.Common;
using Microsoft.AspNetCore.Mvc;

namespace MiviZo.RestApi.Interfaces;

public interface IMissionCheckListRestApiService
{
    Task<List<MissionCheckListRestApiContract>> Get(Guid missionId);

    Task<List<CheckListContract>> GetAvailableTemplates(Guid missionId);

    Task<List<CheckListRoleContract>> GetRoles();

    /// <summary>
    /// This member and SyncMissionChecklists below share one signature, so only the member name
    /// tells a caller which write it gets.
    /// </summary>
    Task<OperationResultContract> AddOrUpdate(List<MissionCheckListRestApiContract> contract, Guid missionId);

    Task<OperationResultContract> SyncMissionChecklists(List<MissionCheckListRestApiContract> contract, Guid missionId);

    Task<OperationResultContract> AddMissionChecklist(MissionCheckListRestApiContract contract, Guid missionId);

    Task<OperationResultContract> Delete(Guid id);

    /// <summary>
    /// Returns an MVC ActionResult that wraps the result contract, unlike the bare contracts of the
    /// other members, which is why Microsoft.AspNetCore.Mvc is imported.
    /// </summary>
    Task<ActionResult<OperationResultContract>> AddFromTemplate(List<Guid> ids, Guid missionId);
}
