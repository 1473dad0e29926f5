using DomainModel.Entitites;
using DomainServices.Contracts.Administration.CheckLists;
using DomainServices.Contracts.Common;

namespace DomainServices.Interfaces.Synchronization.Administration;

public interface ICheckListSynchronizationSubservice : IAdministrativeEntitySynchronizationSubservice<CheckList, CheckListAddEditContract, CheckListAddEditContract, ListIdsContract>
{
}
