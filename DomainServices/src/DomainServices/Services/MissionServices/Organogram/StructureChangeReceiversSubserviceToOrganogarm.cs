/*
 * Works out who should be told about a change to a mission's organogram structure: a merge,
 * nesting one area under another, a delete or an add. Each public entry point collects a set of
 * organogram area ids from the repository and hands it to GetReceiversForOrganogramAreas. That
 * method loads the areas and their leading mission resources in two queries and maps each id to at
 * most one receiver. The license is read on every call that needs it. A police license switches
 * the area type looked up from Staging to Enforcement and changes how Enforcement areas are named.
 */
using Common.Enums.EntityEnums;
using DomainModel.Entitites;
using DomainServices.Contracts.Mission.Organogram;
using DomainServices.Interfaces.Mission.Organogram;
using DomainServices.Interfaces.Security.Licenses;
using Framework.DataAccess.DataContext.Repositories;
using Licensing;
using Microsoft.EntityFrameworkCore;

namespace DomainServices.Services.MissionServices.Organogram;

internal class StructureChangeReceiversSubserviceToOrganogarm : IStructureChangeReceiversSubservice
{
	private readonly IRepository<OrganogramArea> organogramAreaRepository;
	private readonly IRepository<MissionResource> missionResourceRepository;
	private readonly ILicenseManager licenseManager;

	public StructureChangeReceiversSubserviceToOrganogarm(IRepository<OrganogramArea> organogramAreaRepository, IRepository<MissionResource> missionResourceRepository, ILicenseManager licenseManager)
	{
		this.organogramAreaRepository = organogramAreaRepository;
		this.missionResourceRepository = missionResourceRepository;
		this.licenseManager = licenseManager;
	}

	public async Task<IEnumerable<StructureChangeMessageReceiverContract>> GetWhenMergeOrSubsector(Guid sourceId, Guid? destinationId,
		OrganogramStructureChangeModeEnum mode, Guid? missionId)
	{
		// Only merge, merge as subsector and merge as substaging are accepted here. Any other mode throws.
		return mode switch
		{
			OrganogramStructureChangeModeEnum.Merge => await GetWhenMerge(sourceId, destinationId, missionId),
			OrganogramStructureChangeModeEnum.MergeAsSubsector or OrganogramStructureChangeModeEnum.MergeAsSubstaging 
				=> await GetWhenSubItem(sourceId, destinationId),
			_ => throw new Exception("Invalid mode for GetWhenMergeOrSubsector")
		};
	}

	public async Task<IEnumerable<StructureChangeMessageReceiverContract>> GetWhenMerge(Guid sourceId, Guid? destinationId, Guid? missionId)
	{
		// Despite the variable name, this loads the non-deleted Dispatch, Sector, Enforcement or
		// Staging areas whose parent is the source itself, so the source's children are included.
		var idsOfSectorsWithSameParent = (await GetIdsOfSectorsWithParentId(sourceId, missionId)).Select(x => (Guid?)x);
		// Union removes duplicates. A null destinationId stays in the set and is dropped later in
		// GetReceiversForOrganogramAreas.
		var ids = new Guid?[] { sourceId, destinationId }.Union(idsOfSectorsWithSameParent);
		// Drops any receiver whose OrganogramAreaId equals sourceId; that field is set only by the
		// last branch of GetReceiverForOrganogramArea.
		return (await GetReceiversForOrganogramAreas(ids)).Where(x => x.OrganogramAreaId != sourceId);
	}

	private async Task<IEnumerable<StructureChangeMessageReceiverContract>> GetWhenSubItem(Guid sourceId, Guid? destinationId)
	{
		// Only the two areas involved are collected. Unlike a merge, no children are added and
		// missionId is not used.
		var ids = new Guid?[] { sourceId, destinationId };
		return await GetReceiversForOrganogramAreas(ids);
	}

	public async Task<IEnumerable<StructureChangeMessageReceiverContract>> GetWhenDelete(Guid? parentAreaId, Guid missionId)
	{
		var parentOrTopAreaId = parentAreaId;
		// Without a parent, the mission's first non-deleted Dispatch, Command, Mission or
		// license-dependent area receives the message instead.
		if (!parentOrTopAreaId.HasValue)
		{
			parentOrTopAreaId = await GetDispatchOrCommandCenterOrganogramAreaId(missionId);
		}

		var ids = new Guid?[] {parentOrTopAreaId};
		return await GetReceiversForOrganogramAreas(ids);
	}

	public async Task<IEnumerable<StructureChangeMessageReceiverContract>> GetWhenAdd(Guid organogramAreaId, Guid? parentAreaId, Guid missionId)
	{
		var license = await licenseManager.GetLicense();
		var isEnforcement = license.IsForPolice;
		var filterType = isEnforcement ? OrganogramAreaTypeEnum.Enforcement : OrganogramAreaTypeEnum.Staging;
		// A new area without a parent is placed under the mission's first Enforcement (police
		// license) or Staging area other than itself; this lookup does not check DeleteDate.
		if (!parentAreaId.HasValue)
		{
			parentAreaId = await organogramAreaRepository.GetMany(x => x.MissionId == missionId && (x.Type == filterType) && x.Id != organogramAreaId)
				.Select(x => x.Id).FirstOrDefaultAsync();
		}
		var idsOfSectorsWithSameParent = await GetIdsOfSectorsWithParentId(parentAreaId, missionId);
		// The new area is excluded so it is not sent its own addition. The parent and the siblings
		// under the same parent are kept.
		var ids = new Guid?[] { parentAreaId }.Union(idsOfSectorsWithSameParent.Where(x => x != organogramAreaId).Select(x => (Guid?)x));
		return await GetReceiversForOrganogramAreas(ids);
	}

	private async Task<Guid> GetDispatchOrCommandCenterOrganogramAreaId(Guid missionId)
	{
		var license = await licenseManager.GetLicense();
		var isEnforcement = license.IsForPolice;
		var filterType = isEnforcement ? OrganogramAreaTypeEnum.Enforcement : OrganogramAreaTypeEnum.Staging;
		// No ordering is applied, so when several areas match, the one FirstOrDefaultAsync returns
		// is left to the database.
		var id = await organogramAreaRepository
			.GetMany(x => x.MissionId == missionId
						  && (x.Type == OrganogramAreaTypeEnum.Dispatch || x.Type == OrganogramAreaTypeEnum.Command
																			  || x.Type == OrganogramAreaTypeEnum.Mission
																			  || x.Type == filterType) && x.DeleteDate == null)
			.Select(x => x.Id).FirstOrDefaultAsync();
		return id;
	}

	/// <summary>
	/// Projection of an area holding only what a receiver needs, including the department station's
	/// name read through the navigation property.
	/// </summary>
	private class OrganogramAreaDto
	{
		public Guid Id { get; set; }
		public string Name { get; set; }
		public string Leader { get; set; }
		public Guid? DepartmentStationId { get; set; }
		public string DepartmentStationName { get; set; }
		public OrganogramAreaTypeEnum? Type { get; set; }
	}

	/// <summary>
	/// Leading resource of an area, keyed by OrgnogramAreaId so GetReceiverForOrganogramArea can
	/// match it to an area id.
	/// </summary>
	private class LeadingMissionResourceDto
	{
		public Guid OrgnogramAreaId { get; set; }
		public Guid Id { get; set; }
		public string Name { get; set; }
	}

	private async Task<IEnumerable<Guid>> GetIdsOfSectorsWithParentId(Guid? parentAreaId, Guid? missionId)
	{
		var idsOfSectorsWithSameParent = await organogramAreaRepository
			.GetMany(area => area.ParentAreaId == parentAreaId
							 && area.MissionId == missionId
							 && (area.Type == OrganogramAreaTypeEnum.Dispatch || area.Type == OrganogramAreaTypeEnum.Sector
							     || area.Type == OrganogramAreaTypeEnum.Enforcement || area.Type == OrganogramAreaTypeEnum.Staging
							     ) && area.DeleteDate == null)
			.Select(x => x.Id).ToListAsync();
		return idsOfSectorsWithSameParent;
	}

	private async Task<List<OrganogramAreaDto>> GetOrganogramAreaDtos(IEnumerable<Guid> ids)
	{
		// Mission-type areas take their name from the linked mission's AlarmKeyword instead of
		// their own Name. Deleted areas are not filtered out here.
		var organogramAreas =
			await organogramAreaRepository.GetMany(x => ids.Contains(x.Id))
				.Select(x => new OrganogramAreaDto()
				{
					Id = x.Id,
					Name = x.Type == OrganogramAreaTypeEnum.Mission
						? x.MissionAsOrganogramArea.AlarmKeyword
						: x.Name,
					Leader = x.Leader,
					DepartmentStationId = x.DepartmentStationId,
					DepartmentStationName = x.DepartmentStation.Name,
					Type = x.Type
				}).ToListAsync();
		return organogramAreas;
	}

	private async Task<List<LeadingMissionResourceDto>> GetLeadingMissionResourceDtos(IEnumerable<Guid> ids)
	{
		// Only resources flagged as their area's leading resource are loaded. The HasValue check
		// ensures OrganogramAreaId has a value for the ! in the projection.
		var missionResourcesQuery = missionResourceRepository.GetMany(x =>
				x.OrganogramAreaId.HasValue && ids.Contains(x.OrganogramAreaId.Value) &&
				x.IsOrganogramAreaLeadingResource);
		var leadingMissionResources = await missionResourcesQuery.Select(x => new LeadingMissionResourceDto
		{
			OrgnogramAreaId = x.OrganogramAreaId!.Value,
			Id = x.Id,
			Name = x.Name
		}).ToListAsync();
		return leadingMissionResources;
	}

	private async Task<IEnumerable<StructureChangeMessageReceiverContract>> GetReceiversForOrganogramAreas(IEnumerable<Guid?> ids)
	{
		// Null ids are dropped and duplicates removed. The result is a lazy sequence that both
		// queries and the final Select enumerate, and its order sets the order of the returned
		// receivers.
		var notNullableIds = ids.Distinct().Where(x => x.HasValue).Select(x => x!.Value);
		var organogramAreaDtos = await GetOrganogramAreaDtos(notNullableIds);
		var organogramAreas = organogramAreaDtos;
		var leadingMissionResourceDtos = await GetLeadingMissionResourceDtos(notNullableIds);
		var leadingMissionResources = leadingMissionResourceDtos;
		var license = await licenseManager.GetLicense();
		var isEnforcement = license.IsForPolice;
		// Ids that matched neither an area nor a leading resource yield null and are filtered out.
		return notNullableIds.Select(x => GetReceiverForOrganogramArea(x, organogramAreas, leadingMissionResources, isEnforcement)).Where(x => x != null);
	}

	private StructureChangeMessageReceiverContract GetReceiverForOrganogramArea(Guid organogramAreaId,
		List<OrganogramAreaDto> organogramAreaDtos, List<LeadingMissionResourceDto> leadingMissionResourceDtos, bool isEnforcement)
	{
		// Receiver priority is the area's department station, then its leading mission resource,
		// then the area itself. For example, an area with both a station and a leading resource
		// yields only the station receiver. If an area has several leading resources, the first
		// one in the list wins.
		var organogramArea = organogramAreaDtos.FirstOrDefault(x => x.Id == organogramAreaId);
		var leadingMissionResource = leadingMissionResourceDtos.FirstOrDefault(x => x.OrgnogramAreaId == organogramAreaId);
		
		if (organogramArea?.DepartmentStationId is not null)
		{
			return new StructureChangeMessageReceiverContract()
			{
				DepartmentId = organogramArea.DepartmentStationId,
				DepartmentName = organogramArea.DepartmentStationName,
			};
		}	
		if (leadingMissionResource is not null)
		{
			return new StructureChangeMessageReceiverContract()
			{
				MissionResourceId = leadingMissionResource.Id,
				MissionResourceName = leadingMissionResource.Name,
			};
		}

		// Under a police license an Enforcement area is named by its Leader. Every other case uses
		// Name, which is the alarm keyword for Mission areas.
		if (organogramArea is not null)
		{
			return new StructureChangeMessageReceiverContract()
			{
				OrganogramAreaId = organogramArea.Id,
				OrganogramAreaName = organogramArea.Type == OrganogramAreaTypeEnum.Enforcement && isEnforcement ? 
					organogramArea.Leader 
					: organogramArea.Name
			};
		}

		return null;
	}
}
