/*
 * Creates a CheckList_Edit event for each CheckList entity, with each contract filled from its
 * entity by the base class's default steps, with no include paths.
 */
using Common.Enums.EntityEnums;
using DomainModel.Entitites;
using DomainModel.Enums;
using DomainServices.Contracts.Administration.CheckLists;
using DomainServices.Interfaces.Synchronization.Creators;
using Framework.DataAccess.DataContext.Repositories;
namespace DomainServices.Services.Synchronization.Creators;

internal class CheckListSynchronizationEventCreator(IRepository<CheckList> repository)
	: AdministrativeEntityGenericSynchronizationEventCreator<CheckList, CheckListAddEditContract>(repository,
		SynchronizationCreatorOrderEnum.Administration_CheckList, SynchronizationEventCategory.CheckList,
		SynchronizationEventType.CheckList_Edit), ICheckListSynchronizationEventCreator;
