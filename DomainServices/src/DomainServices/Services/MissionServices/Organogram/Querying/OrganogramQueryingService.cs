/*
 * Builds the organogram views of a mission from the mission's areas, their resources and share
 * settings. Get returns one level: either the root areas or the children of a chosen area, plus
 * two anchor areas appended at the end of the list. GetTree returns the whole hierarchy, starting
 * from the root sector, staging and mission areas, together with the mission's command and
 * dispatch areas. Both paths load the mission's troop strength once and pass it down so that each
 * item gets its counts. Each path then sums the items into the contract totals through the shared
 * base-class helpers.
 */
using System.Linq.Expressions;
using Common;
using Common.Enums.EntityEnums;
using Dto.Missions;
using DomainModel.Entitites;
using DomainModel.Helpers;
using DomainServices.Contracts.Mission.Organogram;
using DomainServices.Contracts.Mission.Resources;
using DomainServices.Dto.Mission.Organogram;
using DomainServices.Dto.Mission.Resources;
using DomainServices.Interfaces.Mission;
using DomainServices.Interfaces.Mission.Organogram.Querying;
using DomainServices.Interfaces.Missions;
using DomainServices.Interfaces.Resources;
using Framework.DataAccess.DataContext;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.EntityFrameworkCore;

namespace DomainServices.Services.MissionServices.Organogram.Querying;

/// <summary>
/// The base class receives the share service, the area repository and the staff subservice. The
/// remaining dependencies are used only in this class for mission, resource-summary and
/// share-configuration queries.
/// </summary>
internal class OrganogramQueryingService(
	IDataContextProvider<DomainModel.DataEntitiesContext> dataContextProvider,
	IRepository<OrganogramArea> organogramAreaRepository,
	IMissionShareService missionShareService,
	IRepository<Mission> missionRepository,
	IMissionResourceService missionResourceService,
	IRepository<MissionShareConfiguration> missionShareConfigurationRepository,
	IResourceStaffSubservice resourceStaffSubservice)
	: BaseOrganogramQueryingService(missionShareService, organogramAreaRepository, resourceStaffSubservice), IOrganogramQueryingService
{
	/// <summary>
	/// Returns a single level of the organogram for the mission, with share state and aggregated
	/// strength filled in.
	/// </summary>
	public async Task<GetOrganogramStandardContract> Get(GetOrganogramSearchContract getOrganogramSearchContract)
	{
		var getOrganogramContract = new GetOrganogramStandardContract();
		var mission = await missionRepository.GetSingleByIdAsync(getOrganogramSearchContract.MissionId);
		// The mission from this lookup is dereferenced on the following lines, so the mission id
		// must exist.
		getOrganogramContract.MissionShareStatuses = OrganogramHelper.GetSettableShareStatuses(mission);
		// The current user's partial share decides the starting area when the caller gives no
		// parent.
		var sharedMissionContract = await missionShareService.GetIsPartlySharedForCurrentUser(getOrganogramSearchContract.MissionId);
		getOrganogramContract.IsPartlyShared = sharedMissionContract.IsPartlyShared;
		getOrganogramContract.SharedOrganogramAreaId = sharedMissionContract.OrganogramAreaId;
		getOrganogramContract.MainDepartmentStationId = mission.MainDepartmentStationId;
		getOrganogramContract.MissionId = mission.Id;
		var troopStrengthData = await GetTroopStrengthForMission(getOrganogramSearchContract.MissionId);
		// In child-mission view the name starts as the mission identifier. On the path that loads
		// a parent area, the name is overwritten later with that area's name.
		if (getOrganogramSearchContract.IsChildMissionView)
			getOrganogramContract.Name = MissionIdentifierHelper.GetMissionIdentifier(mission.DispatchNumber, mission.StartDate, mission.YearId,
				mission.AlarmKeyword);
		// A user with a partial share is anchored to their shared area unless a parent is
		// requested explicitly.
		getOrganogramSearchContract.ParentItemId ??= getOrganogramContract.SharedOrganogramAreaId;
		// Only an unshared request with no parent gets the root view: all areas of the mission
		// without a parent, with no anchor areas appended.
		if (getOrganogramSearchContract.ParentItemId == null && getOrganogramContract.IsPartlyShared == false)
		{
			getOrganogramContract.OrganogramItems = await GetOrganogramStandardItemContractList(WithoutDeleteDatePredicate.And(a => a.MissionId == getOrganogramSearchContract.MissionId && a.ParentAreaId == null), getOrganogramSearchContract.MissionId, troopStrengthData);
			// The root view takes its sector channel from the first item of Command type. If there
			// is none, the channel is null.
			getOrganogramContract.SectorChannel = getOrganogramContract.OrganogramItems.FirstOrDefault(a => a.Type == OrganogramAreaTypeEnum.Command)?.SectorChannel;
			var strengthData = GetAggregatedStrength<OrganogramStandardItemContract>(getOrganogramContract.OrganogramItems);
			SetAggregatedTotals(getOrganogramContract, strengthData);
			return getOrganogramContract;
		}

		// Only areas of the requested mission match, so an id from another mission yields null
		// here, the level is 0 and the later SectorLeadingChannel read gives null.
		var commandOrganogramAreaEntity = await organogramAreaRepository.GetMany(WithoutDeleteDatePredicate.And(a =>
				a.Id == getOrganogramSearchContract.ParentItemId && a.MissionId == getOrganogramSearchContract.MissionId))
			.Include(a => a.MissionResources)
			.ThenInclude(a => a.Resource)
			.ThenInclude(x => x.ResourceType)
			.Include(d => d.Childrens).Include(d => d.DepartmentStation)
			.FirstOrDefaultAsync();
		// Level comes from the base helper applied to the loaded area. It stays 0 when no area
		// matched.
		getOrganogramContract.Level = commandOrganogramAreaEntity != null ? await OrganogramHelper.CalculateLevel(commandOrganogramAreaEntity, organogramAreaRepository) : 0;
		getOrganogramContract.Name = commandOrganogramAreaEntity?.Name;
		// The grandparent id is returned as ParentSectorId. It is also the anchor looked up when
		// the level is above 1.
		var parentAreaId = commandOrganogramAreaEntity?.ParentAreaId;
		// The second anchor depends on depth. For example, at level 2 it is the requested area's
		// own parent; at level 1 or 0 it is the mission's area of Command type.
		var itemsQueryCondition = organogramAreaRepository.GetMany(WithoutDeleteDatePredicate
			.And(a => a.MissionId == getOrganogramSearchContract.MissionId &&
			          (getOrganogramContract.Level > 1
				          ? a.Id == parentAreaId
				          : a.Type == OrganogramAreaTypeEnum.Command)))
			.Include(d => d.MissionResources)
			.ThenInclude(d => d.Resource)
			.ThenInclude(x => x.ResourceType)
			.Include(d => d.Childrens)
			.Include(d => d.DepartmentStation);
		// If several areas match, only the first is used, as no ordering is applied.
		var dispatchOrganogramAreaEntity = await itemsQueryCondition
			.FirstOrDefaultAsync();
		// Children of the requested area are listed. The requested area and the second anchor are
		// passed in and appended only when both were found: the first is retagged as Command and
		// the second as Dispatch, whatever their stored types.
		getOrganogramContract.OrganogramItems = await GetOrganogramStandardItemContractList(
			WithoutDeleteDatePredicate.And(a => a.ParentAreaId == getOrganogramSearchContract.ParentItemId),
			getOrganogramSearchContract.MissionId,
			troopStrengthData,
			commandOrganogramAreaEntity, dispatchOrganogramAreaEntity,
			getOrganogramSearchContract.IsChildMissionView);
		// Unlike the root view, the sector channel here comes from the requested area itself.
		getOrganogramContract.SectorChannel = commandOrganogramAreaEntity?.SectorLeadingChannel;
		getOrganogramContract.ParentId = getOrganogramSearchContract.ParentItemId;
		getOrganogramContract.ParentSectorId = parentAreaId; 
		// Totals are summed over the listed items, which include the two appended anchors.
		var strengthCount = GetAggregatedStrength<OrganogramStandardItemContract>(getOrganogramContract.OrganogramItems); 
		SetAggregatedTotals(getOrganogramContract, strengthCount);
		return getOrganogramContract;
	}
	

	/// <summary>
	/// Builds the full organogram tree for a mission. Each root area of sector, staging or mission
	/// type is expanded recursively, and the command and dispatch areas are returned beside the
	/// tree.
	/// </summary>
	public async Task<GetOrganogramStandardTreeContract> GetTree(GetOrganogramSearchContract getOrganogramSearchContract)
	{
		ArgumentNullException.ThrowIfNull(getOrganogramSearchContract, nameof(getOrganogramSearchContract)); 
		// Process top-level items
		var troopStrengthData = await GetTroopStrengthForMission(getOrganogramSearchContract.MissionId);
		// Command and dispatch areas are excluded here because they come back separately. The
		// static mapper runs in the final projection, so each area is converted to a tree item
		// with its leading unit.
		var treeItemsQuery = organogramAreaRepository.GetMany(WithoutDeleteDatePredicate.And(a =>
				a.MissionId == getOrganogramSearchContract.MissionId && a.ParentAreaId == null &&
				(a.Type == OrganogramAreaTypeEnum.Sector || a.Type == OrganogramAreaTypeEnum.Staging || a.Type == OrganogramAreaTypeEnum.Mission)),
				new[] { "MissionResources", "MissionResources.Resource", "MissionResources.Resource.ResourceType", "MissionResources.RadioChannel", "Mission.ChildMissions" })
			.OrderBy(a => a.Name).Select(a => MapOrganogramAreaToOrganogramTreeItem(a));
		var treeItems = await treeItemsQuery.ToListAsync();
		foreach (var item in treeItems)
		{
			// Counts are assigned before recursion, so every node of the tree gets its own
			// strength from the same dictionary.
			AssignTroopStrength(troopStrengthData, item);
			item.Children = await RecursiveFillChild(item, troopStrengthData);
		}
		// Ordering by Type after the name-ordered query groups the roots by type. Within each type
		// they keep their name order, because OrderBy is stable.
		var getOrganogramContract = new GetOrganogramStandardTreeContract
		{
			OrganogramItems = treeItems.OrderBy(x => x.Type).ToList(),
			CommandArea = await GetCommandArea(getOrganogramSearchContract.MissionId),
			DispatchArea = await GetDispatchArea(getOrganogramSearchContract.MissionId),
		};
		// CommandArea is dereferenced directly, so the mission is expected to have a command area.
		getOrganogramContract.SectorChannel = getOrganogramContract.CommandArea.SectorChannel;
		// Calculate strengths once
		var strengthData = GetAggregatedStrength(getOrganogramContract.OrganogramItems);
		strengthData.Staff += getOrganogramContract.CommandArea.ActualStaff;
		strengthData.GroupLeader += getOrganogramContract.CommandArea.ActualGroupLeader;
		strengthData.Leader += getOrganogramContract.CommandArea.ActualResourceLeader;
		strengthData.Scba += getOrganogramContract.CommandArea.ActualScba;
		// Set totals
		SetAggregatedTotals(getOrganogramContract, strengthData);
		return getOrganogramContract;

		// Local functions are declared after the return; C# allows this. Each wraps the mission's
		// single area of the given type, with its resources and children loaded.
		async Task<OrganogramStandardItemContract> GetCommandArea(Guid missionId) =>
			new OrganogramStandardItemContract(new GetOrganogramStandardItemDto(await organogramAreaRepository.GetSingleAsync(
				a => a.MissionId == missionId && a.Type == OrganogramAreaTypeEnum.Command,
				new[] { "MissionResources", "MissionResources.Resource", "MissionResources.Resource", "MissionResources.Resource.ResourceType", "Childrens" })));

		async Task<OrganogramStandardItemContract> GetDispatchArea(Guid missionId) =>
			new OrganogramStandardItemContract(new GetOrganogramStandardItemDto(await organogramAreaRepository.GetSingleAsync(
				a => a.MissionId == missionId && a.Type == OrganogramAreaTypeEnum.Dispatch,
				new[] { "MissionResources", "MissionResources.Resource", "MissionResources.Resource", "MissionResources.Resource.ResourceType", "Childrens" })));
	}

	/// <summary>
	/// Converts one area to a tree item. A leading unit is set only when exactly one resource is
	/// flagged as leading; SingleOrDefault throws if more than one is flagged.
	/// </summary>
	private static GetOrganogramTreeItemContract MapOrganogramAreaToOrganogramTreeItem(OrganogramArea organogramArea)
	{
		var item = new GetOrganogramTreeItemContract(organogramArea);
		var leadingResource = organogramArea.MissionResources.SingleOrDefault(a => a.IsOrganogramAreaLeadingResource);
		if (leadingResource != null) { item.LeadingUnit = new GetOrganogramTreeItemUnitContract(leadingResource, organogramArea.Type); }
		return item;
	}

	/// <summary>
	/// Loads the children of a tree item and recurses into each of them, issuing one query per
	/// node. The recursion stops at areas with no children.
	/// </summary>
	private async Task<List<GetOrganogramTreeItemContract>> RecursiveFillChild(GetOrganogramTreeItemContract parentItem, Dictionary<Guid, OrganogramTroopStrengthCount>? troopStrengthData = null)
	{
		// A mission-type area stands for another mission. Its children are therefore the root
		// areas of that mission, excluding its dispatch area, rather than areas pointing to it as
		// parent.
		var isMissionArea = parentItem.Type == OrganogramAreaTypeEnum.Mission;
		var treeItemsQuery = organogramAreaRepository.GetMany(WithoutDeleteDatePredicate.And(
			a => isMissionArea
				? a.MissionId == parentItem.MissionAsOrganogramAreaId && a.ParentAreaId == null && a.Type != OrganogramAreaTypeEnum.Dispatch
				: a.ParentAreaId == parentItem.Id),
			new[] { "MissionResources", "MissionResources.Resource", "MissionResources.Resource.ResourceType", "MissionResources.RadioChannel" }
		).OrderBy(a => a.Name).Select(a => MapOrganogramAreaToOrganogramTreeItem(a));
		var children = await treeItemsQuery.ToListAsync();
		foreach (var item in children)
		{
			AssignTroopStrength(troopStrengthData, item);
			var childrenChildList = await RecursiveFillChild(item, troopStrengthData);
			item.Children = childrenChildList;
		}
		// As with the roots, siblings are grouped by Type and keep their name order within each
		// type.
		return children.OrderBy(x => x.Type).ToList();
	}

	/// <summary>
	/// Loads areas matching the condition and converts them to DTOs. It then adds share status,
	/// optional anchors, shared child missions, resource summaries and troop strength, and returns
	/// the contracts in list order.
	/// </summary>
	private async Task<List<OrganogramStandardItemContract>> GetOrganogramStandardItemContractList(
		Expression<Func<OrganogramArea, bool>> itemsQueryCondition,
		Guid missionId,
		Dictionary<Guid, OrganogramTroopStrengthCount>? troopStrengthData,
		OrganogramArea? commandItemEntity = null,
		OrganogramArea? dispatchItemEntity = null,
		bool isChildMissionView = false
	)
	{
		// The shared data context scope stays open until the method returns, so it covers every
		// query in the loop below.
		using var dataContextScope = dataContextProvider.CreateSharedDataContextScope();
		List<GetOrganogramStandardItemDto> items = await organogramAreaRepository.GetMany(itemsQueryCondition)
			.Include(d => d.MissionResources)
			.ThenInclude(d => d.Resource)
			.ThenInclude(x => x.ResourceType)
			.Include(d => d.Childrens)
			.Include(d => d.DepartmentStation)
			.Include(d => d.MissionAsOrganogramArea).ThenInclude(d => d.MissionResources).ThenInclude(d => d.Resource).ThenInclude(d => d.ResourceType)
			.Include(d => d.MissionAsOrganogramArea).ThenInclude(d => d.MainDepartmentStation)
			.Include(d => d.MissionAsOrganogramArea).ThenInclude(d => d.OrganogramAreas)
			.OrderBy(d => d.Name)
			.Select(x => new GetOrganogramStandardItemDto(x))
			.ToListAsync();
		// Share statuses are resolved for the whole batch before the anchors are appended, so the
		// anchors get none from this step.
		var sharedStatuses = await GetShareStatuses(missionId, items);
		// The list is replaced with the result from AssignShareStatus, so later steps use that
		// result.
		items = AssignShareStatus(items, sharedStatuses);
		if (commandItemEntity != null && dispatchItemEntity != null)
		{
			// The anchors are added after the name ordering, so they always appear last, command
			// before dispatch.
			items.Add(new GetOrganogramStandardItemDto(commandItemEntity)
			{
				Type = OrganogramAreaTypeEnum.Command
			});
			items.Add(new GetOrganogramStandardItemDto(dispatchItemEntity)
			{
				Type = OrganogramAreaTypeEnum.Dispatch
			});
		}
		var result = new List<OrganogramStandardItemContract>();
		foreach (var item in items)
		{
			// Each item runs its own mission query, because the join key depends on that item's
			// department station.
			var shareRepository = missionShareConfigurationRepository.GetAll();
			// The query keeps the mission and its direct child missions. If the item's station is
			// a mission's main station, that mission is matched with its parent's share
			// configurations; otherwise with its own. A mission is kept when a matched share
			// targets the item's station or its main station is the item's station.
			var orgMissions = await missionRepository.GetMany(m => m.ParentMissionId == missionId || m.Id == missionId)
				.GroupJoin(shareRepository, m => item.DepartmentStationId == m.MainDepartmentStationId ? m.ParentMissionId : (Guid?)m.Id, ms => ms.MissionId, (m, s) => new { Mission = m, Share = s })
				.Where(s => s.Share.Any(share => share.DepartmentStationId == item.DepartmentStationId) ||
				            s.Mission.MainDepartmentStationId == item.DepartmentStationId)
				.Select(s => s.Mission).Distinct().ToListAsync();
			// Shared child missions are reported only when the requested mission itself qualifies.
			// Each one is labelled by its dispatch number, or else by its four-digit start year, a
			// spaced dash and YearId.
			var orgMission = orgMissions.FirstOrDefault(m => m.Id == missionId);
			if (orgMission != null)
				item.SharedChildMissions = new SharedChildMissionsDto
				{
					Mission = orgMission.DispatchNumber ?? $"{orgMission.StartDate:yyyy} - {orgMission.YearId}",
					ChildMissions = orgMissions.Where(m => m.Id != missionId).Select(m => m.DispatchNumber ?? $"{m.StartDate:yyyy} - {m.YearId}").ToList()
				};
			// Resource summaries exclude finished resources and are built from the item's resource
			// type, mission status and service type. When the item has no resource list, null is
			// passed.
			item.ResourceTypeSummaries = await missionResourceService.GetSummary(new GetResourceSummarySearchContract
			{
				ExcludeFinnished = true,
				OrganogramResources = item.Resources?.Select(s => new GroupedMissionResourceContract
				{
					TypeName = s.ResourceType,
					ResourceMissionStatusEnum = s.ResourceMissionStatusEnum,
					ServiceType = s.ServiceType
				}).ToList()
			});
			// A mission-type item copies its contact and radio details from the command area of
			// the mission it stands for. If that mission has no command area, the item keeps its
			// own values.
			if (item.Type == OrganogramAreaTypeEnum.Mission)
			{
				var missionAsOrganogramArea = item.MissionAsOrganogramArea?.OrganogramAreas?.FirstOrDefault(q => q.Type == OrganogramAreaTypeEnum.Command);
				if (missionAsOrganogramArea != null)
				{
					item.Mobile = missionAsOrganogramArea.Mobile;
					item.Email = missionAsOrganogramArea.Email;
					item.Fax = missionAsOrganogramArea.Fax;
					item.Phone = missionAsOrganogramArea.PhoneNumber;
					item.Leader = missionAsOrganogramArea.Leader;
					item.SectorChannel = missionAsOrganogramArea.SectorLeadingChannel;
					item.RadioCall = missionAsOrganogramArea.RadioCall;
					item.RadioChannel = missionAsOrganogramArea.RadioChannel;
					var leadingMissionResource = missionAsOrganogramArea.MissionResources?.FirstOrDefault(mr => mr.IsOrganogramAreaLeadingResource);
					// Every resource flag is overwritten: it is true only where the ResourceId
					// equals the leading resource of that command area.
					item.Resources?.ForEach(resource => resource.IsOrganogramLeadingResource = leadingMissionResource?.ResourceId == resource.ResourceId);
				}
			}
			var organogramItem = new OrganogramStandardItemContract(item);
			// Strength is assigned on the final contract, so the totals computed in Get include
			// these per-item counts.
			AssignTroopStrength(troopStrengthData, organogramItem);
			result.Add(organogramItem);
		}
		return result;
	}
}
