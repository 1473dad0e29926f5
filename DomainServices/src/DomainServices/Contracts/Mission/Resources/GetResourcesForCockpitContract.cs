/*
 * Builds the cockpit summary from MissionResource entities and resource types. InitializeDefault
 * first gives every status an empty list and an empty staff total. The constructor then groups
 * resources by mission status, totals staff per group, maps each resource to a
 * ResourceCockpitContract and passes both to InitializeSingle. Meanwhile it tracks the latest
 * resource Date for LastResourceAlert. Finally it derives StaffSum from the per-status totals and
 * StaffMax from the nominal or max counts.
 */
using DomainModel.Entitites;
using DomainServices.Contracts.Administration.Resources;
using Common.Enums;
using Common.Enums.EntityEnums;
using System.Linq;

namespace DomainServices.Contracts.Mission.Resources;

public class GetResourcesForCockpitContract
{
    public List<ResourceCockpitContract> ResourcesAvailable { get; set; }
    public List<ResourceCockpitContract> ResourcesStaging { get; set; }
    public List<ResourceCockpitContract> ResourcesMission { get; set; }
    public List<ResourceCockpitContract> ResourcesFinished { get; set; }

    public ResourceStaffContract StaffAvailable { get; set; }
    public ResourceStaffContract StaffMission { get; set; }
    public ResourceStaffContract StaffStaging { get; set; }
    public ResourceStaffContract StaffFinished { get; set; }
    public ResourceStaffContract StaffSum { get; set; }
    public ResourceStaffContract StaffMax { get; set; }

    public DateTime? LastResourceAlert { get; set; }

    /// <summary>
    /// CONSTRUCTOR
    /// </summary>
    public GetResourcesForCockpitContract(List<MissionResource> resources, List<ResourceTypeContract> resourceTypes)
    {
        // Must run before the grouping loop; otherwise a status with no resources would keep null
        // lists and staff, and the StaffSum arithmetic below would throw.
        InitializeDefault();

        // GROUP BY STATUS
        var groupedResources = resources.GroupBy(resource => resource.ResourceMissionStatusEnum)
            .ToDictionary(resource => resource.Key, resource => resource.ToList());

        // DateTime.MinValue serves as a start value any real date beats; it is turned back into
        // null after the loop.
        DateTime? lastResourceAlert = new DateTime?(DateTime.MinValue);
        // Each staff count takes the actual value, else the resource's nominal value, else the
        // mission resource's max, else 0. Example: actual 3 plus actual null with nominal 5 gives
        // 8. The group is flagged nominal when at least one resource has all four actual counts
        // null.
        foreach (var pair in groupedResources)
        {
            // NOMINAL STAFF FLAG
            var isNominalStaff = pair.Value.Any(s => s.ActualGroupLeaderCount == null && s.ActualResourceLeaderCount == null && s.ActualStaffCount == null && s.ActualScbaCount == null);

            // POPULATE STAFF
            var staff = new ResourceStaffContract
            {
                GroupLeaderCount = pair.Value.Sum(resource => resource.ActualGroupLeaderCount ?? resource.Resource?.NominalGroupLeaderCount ?? resource.MaxGroupLeaderCount ?? 0),
                LeaderCount = pair.Value.Sum(resource => resource.ActualResourceLeaderCount ?? resource.Resource?.NominalResourceLeaderCount ?? resource.MaxResourceLeaderCount ?? 0),
                StaffCount = pair.Value.Sum(resource => resource.ActualStaffCount ?? resource.Resource?.NominalStaffCount ?? resource.MaxStaffCount ?? 0),
                ScbaValue = pair.Value.Sum(resource => resource.ActualScbaCount ?? resource.Resource?.NominalScbaCount ?? resource.MaxScbaCount ?? 0),
                IsNominalStaff = isNominalStaff
            };


            var newResources = pair.Value.Select(resource => new ResourceCockpitContract(resource, resourceTypes)).ToList();
            // GroupBy never yields an empty group, so Max always has at least one element here.
            var maxDateOfLastCommunication = newResources.Max(resource => resource.Date);

            // Keeps the largest Date across all status groups, not per group.
            if(maxDateOfLastCommunication > lastResourceAlert)
            {
                lastResourceAlert = maxDateOfLastCommunication;
            }

            // Replaces the empty defaults set by InitializeDefault for this status.
            InitializeSingle(pair.Key, newResources, staff);
        }

        // Stays null when no group raised the value, for example when resources is empty.
        LastResourceAlert = lastResourceAlert == DateTime.MinValue ? null : lastResourceAlert;

        //SUM AND MAX STAFF
        StaffSum = new ResourceStaffContract
        {
            ScbaValue = StaffAvailable.ScbaValue + StaffMission.ScbaValue + StaffStaging.ScbaValue,
            GroupLeaderCount = StaffAvailable.GroupLeaderCount + StaffMission.GroupLeaderCount + StaffStaging.GroupLeaderCount,
            LeaderCount = StaffAvailable.LeaderCount + StaffMission.LeaderCount + StaffStaging.LeaderCount,
            StaffCount =  StaffAvailable.StaffCount + StaffMission.StaffCount + StaffStaging.StaffCount,
            IsNominalStaff = StaffAvailable.IsNominalStaff || StaffMission.IsNominalStaff || StaffStaging.IsNominalStaff
        };

        // Unlike StaffSum, which adds only available, mission and staging totals, StaffMax covers
        // every resource, including finished ones. It ignores actual counts and uses nominal, then
        // max, then 0, and is never flagged nominal.
        StaffMax = new ResourceStaffContract
        {
            ScbaValue = resources.Sum(r => r.Resource?.NominalScbaCount ?? r.MaxScbaCount ?? 0),
            GroupLeaderCount = resources.Sum(r => r.Resource?.NominalGroupLeaderCount ?? r.MaxGroupLeaderCount ?? 0),
            LeaderCount = resources.Sum(r => r.Resource?.NominalResourceLeaderCount ?? r.MaxResourceLeaderCount ?? 0),
            StaffCount = resources.Sum(r => r.Resource?.NominalStaffCount ?? r.MaxStaffCount ?? 0),
            IsNominalStaff = false,
        };
    }

    /// <summary>
    /// Initialize a default CONTRACT with each Mission status with an empty RESOURCE List and STAFF
    /// </summary>
    private void InitializeDefault()
    {
        // Walks every defined value of the enum; values without a case in InitializeSingle are
        // skipped there.
        var statuses = Enum.GetValues(typeof(ResourceMissionStatusEnum));
        foreach (ResourceMissionStatusEnum type in statuses)
        {
            // Each status gets its own list and staff instance, so filling one never affects
            // another.
            InitializeSingle(type, new List<ResourceCockpitContract>(), new ResourceStaffContract());
        }
    }

    /// <summary>
    /// Initialize a CONTRACT with a Status and set that status a passed RESOURCE List and STAFF
    /// </summary>
    private void InitializeSingle(ResourceMissionStatusEnum type, List<ResourceCockpitContract> resources, ResourceStaffContract staff)
    {
        // There is no default case, so statuses other than the four below are dropped silently. A
        // later call for the same status overwrites the earlier list and staff.
        switch (type)
        {
            case ResourceMissionStatusEnum.Available:
                ResourcesAvailable = resources;
                StaffAvailable = staff;
                break;
            case ResourceMissionStatusEnum.Staging:
                ResourcesStaging = resources;
                StaffStaging = staff;
                break;
            case ResourceMissionStatusEnum.Mission:
                ResourcesMission = resources;
                StaffMission = staff;
                break;
            case ResourceMissionStatusEnum.Finished:
                ResourcesFinished = resources;
                StaffFinished = staff;
                break;
        }
    }


}
