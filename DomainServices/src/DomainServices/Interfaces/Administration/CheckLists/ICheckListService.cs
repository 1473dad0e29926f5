/*
 * Service for checklists. It joins the shared import, uniqueness, add, edit and synchronized
 * interfaces, all typed with CheckListAddEditContract. It adds listing, filtering by mission
 * keyword, forms and a name check.
 */
using Common;
using Common.Abstrations.Interfaces.Administration.Common;
using DomainServices.Contracts.Administration.CheckLists;
using DomainServices.Contracts.Common;
using DomainServices.Interfaces.Administration.Common;
using DomainServices.Interfaces.Synchronization.Administration;

namespace DomainServices.Interfaces.Administration.CheckLists;

public interface ICheckListService : IImportableEntityService<CheckListAddEditContract>,
                                     IUniqueEntityService,
                                     IAddableEntityService<CheckListAddEditContract>,
                                     IEditableEntityService<CheckListAddEditContract>,
                                     ISynchronizedAdministrativeEntityService<CheckListAddEditContract, CheckListAddEditContract, ListIdsContract>
{
    Task<List<CheckListContract>> GetAll();
    Task<List<CheckListContract>> GetMany(string missionKeyword);
    Task<CheckListFormContract> GetForm();
    Task<CheckListFormContract> GetEditForm(Guid id);
    /// <summary>
    /// Here excludeId is a non-nullable Guid, so callers must always pass one.
    /// </summary>
    Task<bool> GetNameExists(string name, Guid excludeId);
}
