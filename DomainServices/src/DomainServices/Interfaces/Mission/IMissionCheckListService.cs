/*
 * Declares mission checklist operations: two add entry points and an edit sharing one contract,
 * each with an optional timestamp. It also covers delete by id and bulk creation from templates
 * for a mission, with an optional depId and roles included by default. Finally, it pushes an
 * action-typed update to clients.
 */
using DomainModel.Entitites;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Mission.CheckLists;

namespace DomainServices.Interfaces.Mission;

public interface IMissionCheckListService
{
    Task<AddOperationResultContract> Add(MissionCheckListAddEditContract contract, DateTime? dateCreated = null);

    Task<AddOperationResultContract> AddMissionCheckList(MissionCheckListAddEditContract contract, DateTime? dateCreated = null);

    Task<OperationResultContract> Edit(Guid id, MissionCheckListAddEditContract contract, DateTime? dateModified = null);

    Task<OperationResultContract> Delete(Guid id);

    Task CreateFromTemplate(List<CheckList> templates, Guid missionId, Guid? depId, bool includeRoles = true);

    Task SendUpdateToClients(Guid id, Guid missionId, global::Common.Enums.EntityEnums.ActionTypeEnum actionType);
}
