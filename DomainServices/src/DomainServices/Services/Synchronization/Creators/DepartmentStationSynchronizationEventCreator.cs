/*
 * Creates a DepartmentStation_Edit event for each department station. Active Directory group
 * links, along with their groups, and role links are loaded with it. Before the events are made, a
 * non-empty list goes to the parent sorter service, and the order it returns becomes the event
 * order.
 */
using Common.Enums.EntityEnums;
using DomainModel.Common.Entities.Abstractions;
using DomainModel.Entitites;
using DomainModel.Enums;
using DomainServices.Contracts.Administration.DepartmentsStations;
using DomainServices.Interfaces.Synchronization.Creators;
using Framework.DataAccess.DataContext.Repositories;
using Interfaces.CommonServices;

namespace DomainServices.Services.Synchronization.Creators;

internal class
    DepartmentStationSynchronizationEventCreator : AdministrativeEntityGenericSynchronizationEventCreator<
    DepartmentStation,
	DepartmentStationFormInputContract>, IDepartmentStationSynchronizationEventCreator
{
	private readonly IItemsWithParentSorterService<DepartmentStation> itemsWithParentSorterService;

	public DepartmentStationSynchronizationEventCreator(
		IRepository<DepartmentStation> repository,
		IItemsWithParentSorterService<DepartmentStation> itemsWithParentSorterService) : base(repository,
			SynchronizationCreatorOrderEnum.Administration_DepartmentStation,
			SynchronizationEventCategory.DepartmentStation,
			SynchronizationEventType.DepartmentStation_Edit,
			[
				nameof(DepartmentStation.DepartmentStationActiveDirectoryGroups)
				+ $".{nameof(DepartmentStationActiveDirectoryGroup.ActiveDirectoryGroup)}",
				nameof(DepartmentStation.RoleDepartmentStations)
			])
	{
		this.itemsWithParentSorterService = itemsWithParentSorterService;
	}

	protected override List<DepartmentStation> OnBeforePrepareEvents(List<DepartmentStation> entities)
	{
		bool hasItems = entities.Any();

		// An empty list is returned as it is, without calling the sorter.
		if (hasItems)
		{
			return this.itemsWithParentSorterService.Sort(entities);
		}

		return entities;
	}
}
