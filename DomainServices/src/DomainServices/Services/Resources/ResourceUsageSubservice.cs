using DomainModel.Entitites;

using DomainServices.Contracts.Mission.Resources;
using DomainServices.Interfaces.Mission;

using Framework.DataAccess.DataContext.Repositories;
using Microsoft.EntityFrameworkCore;
using System.Linq.Expressions;
using Framework.DataAccess.DataContext;

using Common.Enums.EntityEnums;



namespace DomainServices.Services.Resources;

public class ResourceUsageSubservice : IResourceUsageSubservice
{
    #region Dependencies

    private readonly IRepository<MissionResource> missionResourceRepository;
    private readonly IRepository<Mission> missionRepository;
    private readonly IRepository<Resource> resourceRepository;

    public ResourceUsageSubservice(IRepository<MissionResource> missionResourceRepository, IRepository<Mission> missionRepository, IRepository<Resource> resourceRepository)
    {
        this.missionResourceRepository = missionResourceRepository;
        this.missionRepository = missionRepository;
        this.resourceRepository = resourceRepository;
    }

    #endregion

    #region Validations

    /// <summary>
    /// A mission counts as training or simulation when its type, category or ELS type is in one of
    /// the lists that ignore resource usage.
    /// </summary>
    public bool IsTrainingOrSimulation(Mission mission)
    {
        return MissionCategoryAndTypeHelper.IgnoresResourceUsageMissionTypes.Contains(mission.MissionType)
               || MissionCategoryAndTypeHelper.IgnoresResourceUsageMissionCategories.Contains(mission.MissionCategory)
               || MissionCategoryAndTypeHelper.IgnoresResourceUsageELSMissionTypes.Contains(mission.ElsMissionType);
    }

    /// <summary>
    /// In a training or simulation mission the resource's use in other missions does not count, so
    /// the ids of those uses are cleared on the input.
    /// </summary>
    public Task ModifyResourceUsages(Guid missionId, SaveResourceInputContract resource)
    {
        resource.MissionResourcesIdsUsedInOtherMission = null;
        return Task.CompletedTask;
    }

    /// <summary>
    /// Inputs routed to a mission other than the given one (through ChildMissionTobeAddedTo) are
    /// created in that mission instead.
    /// </summary>
    public List<AddResourceInputContract> GetResourcesToCreateOrDuplicateToNewOnFlight(Mission mission, IEnumerable<AddResourceInputContract> resources)
    {
        return resources.Where(r => r.ChildMissionTobeAddedTo != null && r.ChildMissionTobeAddedTo != mission.Id).ToList();
    }

    /// <summary>
    /// New inputs (without an id) can always be added; an existing resource only while it is active.
    /// </summary>
    public async Task<bool> CheckCanAddResource(IEnumerable<AddResourceInputContract> resources)
    {
        var idsOfResources = GetIdsOfResourcesToAdd(resources, false);

        return !await resourceRepository.AnyAsync(r => idsOfResources.Contains(r.Id) && !r.IsActive);
    }



    /// <summary>
    /// Reports resources already assigned and not deleted in this mission. Inputs flagged
    /// IsUsedInOtherMission are left out, and members are not checked.
    /// </summary>
    public async Task<CheckResourceIdUniquenessInMissionResult> CheckResourceIdUniquenessInMission(Guid missionId, IEnumerable<AddResourceInputContract> resources)
    {
        var idsOfResources = GetIdsOfResourcesToAdd(resources, false, r => !r.IsUsedInOtherMission);

        // The values are captured in an anonymous object so the query translates them as
        // parameters.
        var missionData = new { missionId = missionId, idsOfResources = idsOfResources };

        var usedIdsInMission = await (from missionResource in missionResourceRepository.GetMany(mr => mr.MissionId == missionData.missionId
                                                                                                    && mr.DeleteDate == null
                                                                                                    && missionData.idsOfResources.Contains(mr.ResourceId)
                                     )
                                      select new CheckResourceIdUniquenessInMissionResult.ResourceAlreadyUsedInMission
                                      {
                                          // MissionResourceId is the id of the existing assignment,
                                          // not the resource id.
                                          MissionResourceId = missionResource.Id,
                                          ResourceId = missionResource.ResourceId,
                                          IsGroupingResource = missionResource.IsGroupingResource,
                                          GroupingMissionResourceId = missionResource.GroupingMissionResourceId,
                                      }
                         ).ToListAsync();


        return new CheckResourceIdUniquenessInMissionResult()
        {
            ResourcesAlreadyUsedInMission = usedIdsInMission
        };
    }

    /// <summary>
    /// Lists ids of resources that are in active, not deleted assignments of other missions.
    /// </summary>
    public async Task<CheckResourceIdUsageInOtherMissionsResult> CheckResourceIdUsageInOtherMissions(Guid missionId, IEnumerable<AddResourceInputContract> resources)
    {
        var missionData = new
        {
            missionId = missionId,
            idsOfResources = GetIdsOfResourcesToAdd(resources, false).ToArray(),
            ignoreElsMissionTypeFilter = resources.Any(r => r.MissionType != r.ResourceDataMissionType && r.IsMissionElsTakenover)
        };

        // SingleAsync throws when the mission id does not exist.
        var missionIsELS = await (from mission in missionRepository.GetMany(m => m.Id == missionData.missionId)
                                  select new Mission
                                  {
                                      MissionType = mission.MissionType,
                                      IsElsTakenover = mission.IsElsTakenover,
                                  })
                                 .SingleAsync();

        var involvedMissionResources = GetMissionResourceBaseQuery();

        // By default only missions with the same type and taken-over flag as this one count as
        // conflicts.
        if (!missionData.ignoreElsMissionTypeFilter)
            involvedMissionResources = involvedMissionResources.Where(mr => mr.Mission.MissionType == missionIsELS.MissionType && mr.Mission.IsElsTakenover == missionIsELS.IsElsTakenover);

        var usedOtherMissions = await involvedMissionResources
            .Where(mr => missionData.idsOfResources.Contains(mr.ResourceId) && mr.MissionId != missionData.missionId)
            .Select(mr => mr.ResourceId).Distinct().ToListAsync();

        return new CheckResourceIdUsageInOtherMissionsResult()
        {
            IdsOfAlreadyUsedResources = usedOtherMissions
        };
    }

    /// <summary>
    /// Name conflicts are checked separately for new inputs (null Id) and existing ones. When every
    /// input allows duplicated names, both lists come back empty.
    /// </summary>
    public async Task<CheckNameUniquenessResult> CheckNameUniqueness(Guid missionId, IEnumerable<AddResourceInputContract> resources)
    {
        var involvedMissionResourcesByName = await GetInvolvedMissionResourcesByName(resources);
        var idsOfResourcesWithDuplicatedNames = GetIdsOfResourcesWithDuplicatedNames(resources, involvedMissionResourcesByName);
        var namesOfDuplicatedResources = GetNamesOfDuplicatedResources(resources, involvedMissionResourcesByName);

        return new CheckNameUniquenessResult()
        {
            IdsOfResourcesWithDuplicatedNames = idsOfResourcesWithDuplicatedNames,
            NamesOfDuplicatedResources = namesOfDuplicatedResources
        };
    }

    /// <summary>
    /// Gets the involved mission resources by name.
    /// Returns null if all resources allow duplicated name.
    /// </summary>
    /// <param name="resources">The collection of added/changed resources.</param>
    /// <returns>The mission resources.</returns>
    private async Task<List<MissionResource>> GetInvolvedMissionResourcesByName(IEnumerable<AddResourceInputContract> resources)
    {
        // Deferred query: names of all inputs, new and existing, are evaluated inside the
        // database query that follows.
        var addedResourceNames = resources.Select(x => x.Name);

        // Null tells callers to skip the name checks; they handle it as "no conflicts".
        if (resources.All(r => r.AllowDuplicatedName))
            return null;

        return await GetMissionResourceBaseQuery().Where(mr => addedResourceNames.Contains(mr.Name))
                                                  .Include(r => r.Resource)
                                                  .ToListAsync();
    }

    /// <summary>
    /// Gets the names of duplicated resources.
    /// </summary>
    /// <param name="resources">The collection of added/changed resources.</param>
    /// <param name="involvedMissionResources">The involved mission resources.</param>
    /// <returns>The names of duplicated resources.</returns>
    private List<CheckNameUniquenessResult.ResourceIdentification> GetNamesOfDuplicatedResources(
        IEnumerable<AddResourceInputContract> resources,
        IEnumerable<MissionResource> involvedMissionResources
    )
    {
        if (involvedMissionResources == null)
        {
            return new List<CheckNameUniquenessResult.ResourceIdentification>();
        }

        // Only a null Id counts as new here.
        var newResources = resources.Where(r => r.Id == null)
                                    .ToArray();

        // Duplicates inside the batch itself: two new inputs with the same name and service type
        // are reported once for that pair.
        var namesOfDuplicatedResources = newResources
            .GroupBy(r => new { r.Name, r.ServiceType })
            .Where(d => d.Count() > 1)
            .Select(x => x.Key)
            .Select(x => new CheckNameUniquenessResult.ResourceIdentification(x.Name, x.ServiceType))
            .ToList();

        foreach (var addedResource in newResources)
        {
            // A stored resource with the same name and service type also counts, with each pair
            // added only once.
            if (involvedMissionResources.Any(r => r.Name == addedResource.Name && r.Resource.ServiceType == addedResource.ServiceType)
                && !namesOfDuplicatedResources.Any(r => r.Name == addedResource.Name && r.ServiceType == addedResource.ServiceType))
            {
                namesOfDuplicatedResources.Add(new CheckNameUniquenessResult.ResourceIdentification(addedResource.Name, addedResource.ServiceType));
            }
        }

        return namesOfDuplicatedResources;
    }

    /// <summary>
    /// Gets the identifiers of resources with duplicated names.
    /// </summary>
    /// <param name="resources">The collection of added/changed resources.</param>
    /// <param name="involvedMissionResources">The involved mission resources.</param>
    /// <returns>The identifiers of resources with duplicated names.</returns>
    private List<Guid> GetIdsOfResourcesWithDuplicatedNames(
        IEnumerable<AddResourceInputContract> resources,
        IEnumerable<MissionResource> involvedMissionResources)
    {
        if (involvedMissionResources == null)
        {
            return new List<Guid>();
        }

        var ids = new List<Guid>();

        // An existing input conflicts when the first stored match on name and service type belongs
        // to a different resource.
        foreach (var addedResource in resources.Where(r => r.Id != null))
        {
            var existingResource = involvedMissionResources.FirstOrDefault(r => r.Name == addedResource.Name && r.Resource.ServiceType == addedResource.ServiceType);

            if (existingResource != null && existingResource.ResourceId != addedResource.Id)
            {
                ids.Add(addedResource.Id.GetValueOrDefault());
            }
        }

        return ids;
    }

    private IQueryable<MissionResource> GetMissionResourceBaseQuery()
    {
        // The base scope covers active missions that are not taken over, and only assignments that
        // are not deleted.
        return missionResourceRepository.GetMany(mr => mr.Mission.IsActive == true && mr.DeleteDate == null && mr.Mission.IsElsTakenover == false);
    }

    private Guid[] GetIdsOfResourcesToAdd(
        IEnumerable<AddResourceInputContract> resources, bool includeMembers,
        Func<ResourceMainDataContract, bool> filter = null)
    {
        // Null ids are dropped and duplicates removed, so new resources and a resource listed
        // twice add no ids.
        return resources
            .SelectMany(r => GetIdsOfResourcesToAdd(r, includeMembers, filter))
            .Where(i => i != null)
            .Select(i => i.Value)
            .Distinct()
            .ToArray();
    }

    private IEnumerable<Guid?> GetIdsOfResourcesToAdd(AddResourceInputContract resource, bool includeMembers, Func<ResourceMainDataContract, bool> filter = null)
    {
        var ids = new List<Guid?>();

        // A null filter keeps every id.
        if (filter == null || filter(resource))
            ids.Add(resource.Id);

        if (includeMembers)
        {
            var members = resource.Members;
            if (members != null && members.Any())
                foreach (var member in resource.Members)
                    if (filter == null || filter(member))
                        ids.Add(member.Id);
        }

        return ids;
    }

    #endregion
}
