/*
 * Computes crew figures (group leaders, resource leaders, staff and SCBA) for mission resources
 * and totals them per organogram area. GetResourceStaffContractForOrganogram loads the mission's
 * resources once and fetches the flat organogram structure. For each requested area it then
 * selects the matching resources, optionally together with those of all descendant areas.
 * GetResourceListStaffContract maps each entry through GetResourceStaffContract and sums the
 * results, and an area's own positive actual figures replace that sum. SetActualCrew writes the
 * actual counts on a resource entity, and GetResourceStaffContract reads them back to decide
 * between actual and nominal figures.
 */
using Common.Enums.EntityEnums;
using DomainModel.Entitites;
using DomainServices.Contracts.Mission.Resources;
using DomainServices.Dto.Mission.Organogram;
using DomainServices.Dto.Resources;
using DomainServices.Interfaces.Resources;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace DomainServices.Services.Resources;

public class ResourceStaffSubservice : IResourceStaffSubservice
{
    private readonly IResourceOrganogramSubservice resourceOrganogramSubservice;
    private readonly IRepository<MissionResource> missionResourceRepository;
    public ResourceStaffSubservice(IResourceOrganogramSubservice resourceOrganogramSubservice, IRepository<MissionResource> missionResourceRepository, IRepository<OrganogramArea> organogramAreaRepository)
    {
        this.missionResourceRepository = missionResourceRepository;
        this.resourceOrganogramSubservice = resourceOrganogramSubservice;
    }
    public async Task<Dictionary<Guid, ResourceStaffContract>> GetResourceStaffContractForOrganogram(List<Guid> organogramItemIds, Guid missionId, bool withChildren = true)
    {
        var result = new Dictionary<Guid, ResourceStaffContract>();
        // Resources qualify if their mission acts as an organogram area of missionId, or if they
        // belong to missionId and sit in one of the requested areas; grouped and deleted resources
        // are excluded, and the navigations used later by GetOrganogramMissionResources are
        // eager-loaded.
        var missionResources = await missionResourceRepository
                               .GetMany(x => ((x.Mission.MissionAsOrganogramArea != null && x.Mission.MissionAsOrganogramArea.MissionId == missionId) || (x.MissionId == missionId && x.OrganogramAreaId != null && organogramItemIds.Contains(x.OrganogramAreaId.Value)))
                                             && x.GroupingMissionResourceId == null
                                             && x.DeleteDate == null, "Resource", "OrganogramArea", "Mission.MissionAsOrganogramArea")
                               .ToListAsync();
        var organogramAreaFlatStructure = await resourceOrganogramSubservice.GetMissionOrganogramAreaFlatStructure(missionId, null);
        foreach (var organogramItemId in organogramItemIds) {
           if (withChildren) { 
                // The area's descendants plus the area itself; the item id is expected to be
                // present in organogramAreaFlatStructure.
                var organogramAreaChildren = GetOrganogramAreaChildren(organogramAreaFlatStructure, organogramItemId);
                var itemsToCalculate = GetItemsToCalculate(missionResources, organogramAreaChildren);
                var staffcount = GetResourceListStaffContract(itemsToCalculate);
                // Dictionary.Add throws on a repeated id, so organogramItemIds must not contain
                // duplicates.
                result.Add(organogramItemId, staffcount);
            }
            else {
                // Only the area's own resources are counted here, and no organogram entry is
                // added, so the area's own actual figures never override the resource sum in this
                // branch.
                var organogramAreaMissionResources = GetOrganogramMissionResources([organogramAreaFlatStructure.FirstOrDefault(s => s.Id == organogramItemId)], missionResources);
                var staffcount = GetResourceListStaffContract(organogramAreaMissionResources.Select(s => new GetResourceStaffDto(s, false, false)).ToList());
                result.Add(organogramItemId, staffcount);
            }
        }

        return result;

    }

    public ResourceStaffContract GetResourceStaffContract(GetResourceStaffDto getResourceStaffDto)
    {
        if (getResourceStaffDto == null)
            throw new ArgumentNullException(nameof(getResourceStaffDto));

        // A sleeping resource contributes nothing: every count stays at its default.
        if (getResourceStaffDto.ResourceWorkingStatus == ResourceWorkingStatusEnum.Sleeping)
            return new ResourceStaffContract { };

        // A leading resource that should be skipped adds no counts but still reports whether it
        // would have used nominal figures.
        if (getResourceStaffDto.IsOrganogramAreaLeadingResource && getResourceStaffDto.ShouldSkipLeader)
        {
            return new ResourceStaffContract
            {
                IsNominalStaff = CheckIsNominalStaff(getResourceStaffDto),
            };
        }

        // An organogram entry carries the area's own actual figures, with missing values read as
        // 0.
        if (getResourceStaffDto.IsForOrganogram)
            return new ResourceStaffContract
            {
                GroupLeaderCount = getResourceStaffDto.OrganogramAreaActualGroupLeader.GetValueOrDefault(),
                LeaderCount = getResourceStaffDto.OrganogramAreaActualResourceLeader.GetValueOrDefault(),
                StaffCount = getResourceStaffDto.OrganogramAreaActualStaff.GetValueOrDefault(),
                ScbaValue = getResourceStaffDto.OrganogramAreaActualScba.GetValueOrDefault(),
                IsNominalStaff = true
            };
        // Actual counts win as soon as any one of them is set; for example ActualStaffCount = 3
        // with the other actual counts null gives staff 3, leaders 0, SCBA 0 and IsNominalStaff
        // false.
        var isNominalStaff = CheckIsNominalStaff(getResourceStaffDto);

        return new ResourceStaffContract
        {
            GroupLeaderCount = !isNominalStaff ? getResourceStaffDto.ActualGroupLeaderCount.GetValueOrDefault() : getResourceStaffDto.NominalGroupLeaderCount,
            LeaderCount = !isNominalStaff ? getResourceStaffDto.ActualResourceLeaderCount.GetValueOrDefault() : getResourceStaffDto.NominalResourceLeaderCount,
            StaffCount = !isNominalStaff ? getResourceStaffDto.ActualStaffCount.GetValueOrDefault() : getResourceStaffDto.NominalStaffCount,
            ScbaValue = !isNominalStaff ? getResourceStaffDto.ActualScbaCount.GetValueOrDefault() : getResourceStaffDto.NominalScbaCount,
            IsNominalStaff = isNominalStaff,
        };
    }

    private static bool CheckIsNominalStaff(GetResourceStaffDto getResourceStaffDto)
    {
        var actualStaffCounts = new List<int?> { getResourceStaffDto.ActualScbaCount, getResourceStaffDto.ActualStaffCount, getResourceStaffDto.ActualGroupLeaderCount, getResourceStaffDto.ActualResourceLeaderCount };
        // Nominal only when all four actual counts are null; a single 0 already counts as actual.
        return !actualStaffCounts.Any(q => q.HasValue);
    }

    public ResourceStaffContract GetResourceListStaffContract(List<GetResourceStaffDto> missionResources)
    {
        var resourceContractList = new List<ResourceStaffContract>();

        // A null from LastOrDefault matches none of the property patterns, so lists without
        // organogram entries fall to the else branch. When the last organogram entry (the root
        // area) has any positive figure, it alone is used and all resources are ignored. For
        // example, a root with actual staff 5 yields staff 5 and IsNominalStaff true.
        if (missionResources.LastOrDefault(x => x.IsForOrganogram) is { OrganogramAreaActualScba: > 0 } or { OrganogramAreaActualStaff: > 0 } or { OrganogramAreaActualGroupLeader: > 0 } or { OrganogramAreaActualResourceLeader: > 0 })
        {
            resourceContractList.Add(GetResourceStaffContract(missionResources.Last(x => x.IsForOrganogram)));
        }
        else
        {
            // Organogram entries of child areas are never summed; only resource entries contribute
            // here.
            foreach (var missionResource in missionResources.Where(x => !x.IsForOrganogram))
            {
                resourceContractList.Add(GetResourceStaffContract(missionResource));
            }
        }

        // An empty list sums to zero counts with IsNominalStaff false; otherwise the flag is true
        // if any single resource fell back to nominal figures.
        var resourceListStaffContract = new ResourceStaffContract
        {
            GroupLeaderCount = resourceContractList.Sum(s => s.GroupLeaderCount),
            LeaderCount = resourceContractList.Sum(s => s.LeaderCount),
            StaffCount = resourceContractList.Sum(s => s.StaffCount),
            ScbaValue = resourceContractList.Sum(s => s.ScbaValue),
            IsNominalStaff = resourceContractList.Any(s => s.IsNominalStaff),
        };
        return resourceListStaffContract;
    }

    private List<GetResourceStaffDto> GetItemsToCalculate(List<MissionResource> missionResources, List<GetOrganogramItemTreeDto> organogramAreaChildren)
    {
        var missionResourcesDto = new List<GetResourceStaffDto>();
        var orgMissionResources = GetOrganogramMissionResources(organogramAreaChildren, missionResources);
        missionResourcesDto.AddRange(orgMissionResources.Select(s => new GetResourceStaffDto(s, false, false)));
        // One organogram entry is added per area, including the root, which comes last.
        // GetResourceListStaffContract uses the root's entry when its figures are set.
        missionResourcesDto.AddRange(organogramAreaChildren.Select(s => new GetResourceStaffDto(s)));
        return missionResourcesDto;
    }

    private List<MissionResource> GetOrganogramMissionResources(List<GetOrganogramItemTreeDto> organogramAreaItems, List<MissionResource> missionResources)
    {
        // Areas are matched in two ways: resources assigned directly by OrganogramAreaId, and
        // resources of a mission acting as an organogram area, matched by MissionId against the
        // areas' MissionAsOrganogramAreaId values.
        var organogramAreaIds = organogramAreaItems?.Select(s => s.Id).ToList();
        var missionAsOrganogramAreaIds = organogramAreaItems?.Select(s => s.MissionAsOrganogramAreaId).ToList();
        return missionResources.Where(s => (s.OrganogramAreaId.HasValue && organogramAreaIds.Contains(s.OrganogramAreaId.Value)) || (s.Mission.MissionAsOrganogramArea != null && missionAsOrganogramAreaIds.Contains(s.MissionId))).ToList();
    }

    private List<GetOrganogramItemTreeDto> GetOrganogramAreaChildren(List<GetOrganogramItemTreeDto> organogramAreaFlatStructure, Guid organogramItemId)
    {
        var children = resourceOrganogramSubservice.GetFlatChildrenStructureForOrganogramItem(organogramAreaFlatStructure, organogramItemId);
        // The item is appended after its descendants, which keeps the root last for the Last(x =>
        // x.IsForOrganogram) selection in GetResourceListStaffContract.
        children.Add(organogramAreaFlatStructure.FirstOrDefault(s => s.Id == organogramItemId));
        return children;
    }

    public void SetActualCrew(MissionResource missionResource, ActualResourceCrewSizeContract resourceCrewSize)
    {
        // Only staff, group leader or resource leader count as a crew being supplied; an SCBA
        // count alone leads to the clearing branch. Once a crew is supplied, all four actual
        // counts are written with nulls stored as 0, so StaffCount = 4 alone stores 4 staff and
        // zero for the rest.
        if (resourceCrewSize != null && (resourceCrewSize.StaffCount != null || resourceCrewSize.GroupLeaderCount != null || resourceCrewSize.ResourceLeaderCount != null))
        {
            missionResource.ActualGroupLeaderCount = resourceCrewSize.GroupLeaderCount.GetValueOrDefault();
            missionResource.ActualResourceLeaderCount = resourceCrewSize.ResourceLeaderCount.GetValueOrDefault();
            missionResource.ActualScbaCount = resourceCrewSize.SCBACount.GetValueOrDefault();
            missionResource.ActualStaffCount = resourceCrewSize.StaffCount.GetValueOrDefault();
        }
        else
        {
            // Clearing all four actual counts makes CheckIsNominalStaff treat the resource as
            // nominal again.
            missionResource.ActualGroupLeaderCount = null;
            missionResource.ActualResourceLeaderCount = null;
            missionResource.ActualScbaCount = null;
            missionResource.ActualStaffCount = null;
        }
    }
}
