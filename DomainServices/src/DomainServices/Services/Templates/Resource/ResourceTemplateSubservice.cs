/*
 * Copies a source mission's resources into the cloned mission and keeps their group structure.
 * DoCloning walks the resource tree from the top-level entries, cloning group members before their
 * grouping entry and collecting the clones in four per-run dictionaries. It then inserts the
 * cloned Resources, rewires ResourceId, inserts the grouping clones, rewires
 * GroupingMissionResourceId, updates the grouping clones and finally inserts the member clones.
 * Each insert step writes source-to-clone pairs into ClonedEntityDto, and the next rewiring step
 * reads them, so the order in DoCloning is required. The dictionaries are instance fields cleared
 * at the start of each run.
 */
using Common;
using DomainModel.Entitites;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.EntityFrameworkCore;
using DomainServices.Interfaces.Templates.Resource;
using DomainServices.Dto.Templates;
using DomainServices.Dto.Templates.Resource;
using DomainServices.Interfaces.Mission;
using DomainServices.Interfaces.Simulation;
using Common.Enums;
using Common.Enums.EntityEnums;

namespace DomainServices.Services.Templates.Resource;

internal class ResourceTemplateSubservice : IResourceTemplateSubservice
{
    private readonly IRepository<MissionResource> missionResourceRepository;
    private readonly IRepository<DomainModel.Entitites.Resource> resourceRepository;

    private IDictionary<Guid, IList<ClonedMissionResourceDto>> missionResourceGroupMembersDict;
    private IDictionary<Guid, MissionResource> missionResourcesToReplaceResourceIdDict;
    private IDictionary<Guid, MissionResource> groupingMissionResourcesDict;
    private ISimulationTimerService simulationTimerService;
    /// <summary>
    /// Key is the source resource id and the value is its copy; it is filled only for grouping or
    /// single-mission resources.
    /// </summary>
    private IDictionary<Guid, DomainModel.Entitites.Resource> resourcesToAddDict;
    private readonly IResourceStatusService resourceStatusService;

    public ResourceTemplateSubservice(ISimulationTimerService simulationTimerService, 
        IResourceStatusService resourceStatusService, 
        IRepository<MissionResource> missionResourceRepository,
        IRepository<DomainModel.Entitites.Resource> resourceRepository)
    {
        this.resourceStatusService = resourceStatusService;
        this.missionResourceRepository = missionResourceRepository;
        this.resourceRepository = resourceRepository;
        this.simulationTimerService = simulationTimerService;
        // The fields start out empty so they are never null, even before the first run.
        ResetResourcesLists();
    }

    public async Task CloneResources(ClonedEntityDto clonedEntityDto, 
        CloneConfigurationDto cloneConfiguration, bool changeResourceStateInotherMissions)
    {
        // When resources are not cloned, nothing is read or written.
        if (cloneConfiguration.CloneResources)
        {
            await DoCloning(clonedEntityDto, cloneConfiguration, changeResourceStateInotherMissions);
        }
    }
    
    private async Task DoCloning(ClonedEntityDto clonedEntityDto, CloneConfigurationDto cloneConfiguration, bool changeResourceStateInotherMissions)
    {
        // Clears the previous call's clones so that keys from an earlier run can neither collide
        // nor be inserted again.
        ResetResourcesLists();

        // Entries whose resource already sits, undeleted, in the destination mission are left out.
        var missionresourses = await GetMissionResourcesToClone(clonedEntityDto.ClonedMission);

        if (changeResourceStateInotherMissions)
        {
            if (missionresourses.Any())
            {
                foreach (var item in missionresourses)
                {
                    // Runs once per source mission resource before any cloning starts, passing its
                    // current working status as both status arguments.
                    await resourceStatusService.MoveMissionResourceToFinishedInOtherMissions(item.MissionId,
                        false, item.ResourceWorkingStatusEnum, item.ResourceWorkingStatusEnum, item.ResourceId, item.ResourceGroupTemplateId, false);
                }
            }
        }
        // Note: topLevelEntities - list of members of root organogram
        var topLevelEntities = missionresourses.Where(x => !x.GroupingMissionResourceId.HasValue).ToList();
        // Members are reached through GroupMembers, so only top-level entries start the walk.
        await CloneEntitiesRecursively(topLevelEntities, clonedEntityDto, cloneConfiguration);
        await AddClonedResourcesToDb(clonedEntityDto);
        // Must follow AddClonedResourcesToDb, which fills ClonedResources with the clone ids read
        // here.
        UpdateEntitiesResourceId(clonedEntityDto);

        await AddClonedGroupingMissionResourcesToDb(clonedEntityDto);
        UpdateEntitiesGroupingResourceId(clonedEntityDto);
        // Grouping clones were added before their parent ids were rewritten, so they need this
        // update. Member clones are added after the rewiring and need none.
        await UpdateGroupingMissionResourcesInDb();
        await AddClonedGroupMemberMissionResourcesToDb(clonedEntityDto);
    }

    private void ResetResourcesLists()
    {
        // Note: Key - Parent MissionResource id, Value - GroupMembers list of clones
        missionResourceGroupMembersDict = new Dictionary<Guid, IList<ClonedMissionResourceDto>>();
        // Note: Key - Source resource id, Value clone mission resource
        missionResourcesToReplaceResourceIdDict = new Dictionary<Guid, MissionResource>();
        // Note: Key - Source missionResource id, Value clone mission resource
        groupingMissionResourcesDict = new Dictionary<Guid, MissionResource>();
        resourcesToAddDict = new Dictionary<Guid, DomainModel.Entitites.Resource>();
    }

    private async Task<IEnumerable<MissionResource>> GetMissionResourcesToClone(ClonedEntityInfo clonedMission)
    {
        var resourceIdsInDestinationMission = await missionResourceRepository.GetMany(o => o.MissionId == clonedMission.CloneId && o.DeleteDate == null).Select(o => o.ResourceId).ToListAsync();
        // Includes Resource, OrganogramArea and GroupMembers so that the walk and the copies can
        // read them.
        return await missionResourceRepository.GetMany(mr => mr.MissionId == clonedMission.SourceId && mr.DeleteDate == null && !resourceIdsInDestinationMission.Contains(mr.ResourceId), nameof(MissionResource.Resource), nameof(MissionResource.OrganogramArea), nameof(MissionResource.GroupMembers)).ToListAsync();
    }

    /// <summary>
    /// Walks depth-first in post-order: for a group G with members M1 and M2, clones are made in
    /// the order M1, M2, G, and nested groups recurse the same way. Deleted members and members
    /// without a loaded Resource are skipped.
    /// </summary>
    private async Task CloneEntitiesRecursively(IEnumerable<MissionResource> missionResources, ClonedEntityDto clonedEntityDto, CloneConfigurationDto cloneConfiguration)
    {
        foreach (var missionResource in missionResources)
        {
            if (missionResource.IsGroupingResource)
            {
                await CloneEntitiesRecursively(missionResource.GroupMembers.Where(m => m.DeleteDate == null && m.Resource != null).ToList(), clonedEntityDto, cloneConfiguration);
                await CloneEntity(missionResource, clonedEntityDto, cloneConfiguration);
            }
            else
            {
                await CloneEntity(missionResource, clonedEntityDto, cloneConfiguration);
            }
        }
    }

    /// <summary>
    /// Builds the mission resource clone and files it by role. For grouping or single-mission
    /// resources it also builds a Resource clone keyed by the source ResourceId.
    /// </summary>
    private async Task CloneEntity(MissionResource missionResource, ClonedEntityDto clonedEntityDto, CloneConfigurationDto cloneConfiguration)
    {
        // Note: Get OrganogramAreaId of Source Entity, then get cloned OrganogramId from dictionary
        var clonedOrganogramAreaId = GetClonedOrganogramAreaId(missionResource.OrganogramAreaId, clonedEntityDto, cloneConfiguration);
        
        var clonedMissionResource = await CreateMissionResourceEntityCopy(missionResource, clonedEntityDto.ClonedMission.CloneId, clonedOrganogramAreaId, cloneConfiguration.CloneType);

        if (missionResource.IsGroupingResource)
        {
            // Keyed by the source mission resource id; Dictionary.Add throws if the same entry is
            // cloned twice.
            groupingMissionResourcesDict.Add(missionResource.Id, clonedMissionResource);
        }
        else
        {
            // Entries with no group go under Guid.Empty, which UpdateEntitiesGroupingResourceId
            // skips.
            AddMissionResourceToGroupMembersDictionary(missionResource.GroupingMissionResourceId ?? Guid.Empty, missionResource.Id, clonedMissionResource);
        }
        
        // Other resources are shared, so their mission resource clone keeps the source ResourceId;
        // only these resources get a copy of their own.
        if (missionResource.IsGroupingResource || missionResource.Resource.IsSingleMissionResource)
        {
            var clonedResource = CreateResourceEntityCopy(missionResource.Resource, cloneConfiguration.CloneType);
            resourcesToAddDict.Add(missionResource.ResourceId, clonedResource);
            missionResourcesToReplaceResourceIdDict.Add(missionResource.ResourceId, clonedMissionResource);
        }
    }

    /// <summary>
    /// Returns null when organogram items are not cloned, when the source has no area, or when the
    /// area has no clone. For example, area X cloned as X' gives X'.
    /// </summary>
    private Guid? GetClonedOrganogramAreaId(Guid? sourceOrganogramAreaId, ClonedEntityDto clonedEntityDto, CloneConfigurationDto cloneConfiguration)
    {
        if (!cloneConfiguration.CloneOrganogramItems)
        {
            return null;
        }
        if (!sourceOrganogramAreaId.HasValue)
        {
            return null;
        }
        if (!clonedEntityDto.ClonedOrganogramAreas.ContainsKey(sourceOrganogramAreaId.Value))
        {
            return null;
        }
        return clonedEntityDto.ClonedOrganogramAreas[sourceOrganogramAreaId.Value].CloneId;
    }

    /// <summary>
    /// The copies' ids are read after AddRangeAsync, and each pair is recorded under the source
    /// resource id.
    /// </summary>
    private async Task AddClonedResourcesToDb(ClonedEntityDto clonedEntityDto)
    {
        ICollection<DomainModel.Entitites.Resource> resourcesToAdd = resourcesToAddDict.Values;
        await resourceRepository.AddRangeAsync(resourcesToAdd);
        foreach (var dictionaryEntry in resourcesToAddDict)
        {
            clonedEntityDto.ClonedResources.Add(dictionaryEntry.Key, new ClonedEntityInfo(dictionaryEntry.Key, dictionaryEntry.Value.Id));
        }
    }

    /// <summary>
    /// Records the source-to-clone pairs for grouping entries, which
    /// UpdateEntitiesGroupingResourceId needs for its parent lookups.
    /// </summary>
    private async Task AddClonedGroupingMissionResourcesToDb(ClonedEntityDto clonedEntityDto)
    {
        ICollection<MissionResource> groupingResources = groupingMissionResourcesDict.Values;
        await missionResourceRepository.AddRangeAsync(groupingResources);
        foreach (var dictEntry in groupingMissionResourcesDict)
        {
            clonedEntityDto.ClonedMissionResources.Add(dictEntry.Key, new ClonedEntityInfo(dictEntry.Key, dictEntry.Value.Id));
        }
    }

    private async Task AddClonedGroupMemberMissionResourcesToDb(ClonedEntityDto clonedEntityDto)
    {
        // Flattens all member lists, including the Guid.Empty bucket of ungrouped entries.
        IEnumerable<ClonedMissionResourceDto> groupMemberMissionResources = missionResourceGroupMembersDict.Values.SelectMany(x => x);
        await missionResourceRepository.AddRangeAsync(groupMemberMissionResources.Select(x => x.ClonedMissionResource));
        foreach (var resourceCloneDto in groupMemberMissionResources)
        {
            // Keys are source mission resource ids, so later cloning, such as of victims, can map
            // references to these entries.
            clonedEntityDto.ClonedMissionResources.Add(resourceCloneDto.SourceMissionResourceId, new ClonedEntityInfo(resourceCloneDto.SourceMissionResourceId, resourceCloneDto.ClonedMissionResource.Id));
        }
    }

    private async Task UpdateGroupingMissionResourcesInDb()
    {
        ICollection<MissionResource> groupingMissionResources = groupingMissionResourcesDict.Values;
        await missionResourceRepository.UpdateRangeAsync(groupingMissionResources);
    }

    /// <summary>
    /// For example, source resource R cloned as R' makes the mission resource clone recorded for R
    /// point at R'.
    /// </summary>
    private void UpdateEntitiesResourceId(ClonedEntityDto clonedEntityDto)
    {
        foreach (var resourceKeyVal in clonedEntityDto.ClonedResources)
        {
            missionResourcesToReplaceResourceIdDict[resourceKeyVal.Key].ResourceId = resourceKeyVal.Value.CloneId;
        }
    }

    private void UpdateEntitiesGroupingResourceId(ClonedEntityDto clonedEntityDto)
    {
        foreach (var groupingResc in groupingMissionResourcesDict)
        {
            // Top-level grouping entries have no parent and keep null.
            if (!groupingResc.Value.GroupingMissionResourceId.HasValue)
            {
                continue;
            }
            var sourceGroupingMissionResourceId = groupingResc.Value.GroupingMissionResourceId.Value;
            // The current value is read as the source parent id and replaced by its clone id,
            // found among the grouping pairs recorded in the step before.
            groupingResc.Value.GroupingMissionResourceId = clonedEntityDto.ClonedMissionResources[sourceGroupingMissionResourceId].CloneId;
        }
        foreach (var groupMembers in missionResourceGroupMembersDict)
        {
            if (groupMembers.Key == Guid.Empty)
            {
                continue;
            }

            foreach (var groupMemberMissionResource in groupMembers.Value)
            {
                // Every member clone of source group G gets G's clone id.
                groupMemberMissionResource.ClonedMissionResource.GroupingMissionResourceId = clonedEntityDto.ClonedMissionResources[groupMembers.Key].CloneId;
            }
        }
    }

    private void AddMissionResourceToGroupMembersDictionary(Guid groupingResourceId, Guid sourceMissionResourceId, MissionResource missionResource)
    {
        if (missionResourceGroupMembersDict.TryGetValue(groupingResourceId, out var groupMembers))
        {
            if (groupMembers == null!)
            {
                groupMembers = new List<ClonedMissionResourceDto>();
            }
            groupMembers.Add(new ClonedMissionResourceDto(sourceMissionResourceId, missionResource));
        }
        else
        {
            missionResourceGroupMembersDict[groupingResourceId] = new List<ClonedMissionResourceDto> { new(sourceMissionResourceId, missionResource) };
        }
    }

    /// <summary>
    /// For ReconSwitch, the FMS status date is restamped with the current UTC time; other clone
    /// types keep what Clone returns.
    /// </summary>
    private static DomainModel.Entitites.Resource CreateResourceEntityCopy(DomainModel.Entitites.Resource source, CloneTypeEnum cloneType)
    {
        var resource = EntityCloningHelper.Clone(cloneType, source);
        if (cloneType == CloneTypeEnum.ReconSwitch)
        {
            resource.FMSStatusDate = DateTime.UtcNow;
        }
        return resource;
    }
    
    /// <summary>
    /// Moves the copy into the target mission and organogram area, which is null when none applies.
    /// For ReconSwitch, the status, created and modified dates all take the simulation time
    /// returned for the source mission, or the current UTC time when that call returns null.
    /// </summary>
    private async Task<MissionResource> CreateMissionResourceEntityCopy(MissionResource source, Guid missionId, Guid? organogramAreaId, CloneTypeEnum cloneType)
    {
        var clonedMissionResource = EntityCloningHelper.Clone(cloneType, source);
        clonedMissionResource.MissionId = missionId;
        clonedMissionResource.OrganogramAreaId = organogramAreaId;

        if (cloneType == CloneTypeEnum.ReconSwitch)
        {
            var missiontime = await simulationTimerService.SetResourceDateTimeForSimulation(source.Mission, false, true);
            var date = missiontime ?? DateTime.UtcNow;
            clonedMissionResource.ResourceMissionStatusEnumDate = date;
            clonedMissionResource.ResourceWorkingStatusEnumDate = date;
            clonedMissionResource.DateCreated = date;
            clonedMissionResource.DateModified = date;
        }

        return clonedMissionResource;
    }
}
