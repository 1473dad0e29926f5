using DomainModel.Entitites;
using DomainServices.Contracts.Administration.CheckLists;

namespace DomainServices.Interfaces.Synchronization.Creators;

public interface ICheckListSynchronizationEventCreator : ISynchronizationGlobalGenericEventCreator<CheckList, CheckListAddEditContract>
{
}
