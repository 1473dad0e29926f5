/*
 * Builds the whole resources grid payload from resource DTOs and organogram areas. It splits
 * resources into four buckets by mission status (Available, Staging, Mission, Finished) and maps
 * each bucket to row contracts. Each bucket's personnel counts are summed into a summary string.
 * Staging-type and Sector-type areas become two combo lists, each headed by an "ALL" entry. A
 * resource whose mission status is none of those four appears in no list and no sum.
 */
using Common.Enums.EntityEnums;
using DomainServices.Dto.Resources.Grid;

namespace DomainServices.Contracts.Resources.Grid;
internal class ResourceGridContractHelper
{
    private const string PersonelFormat = "{0}/{1}/{2}/{3}";

    /// <summary>
    /// Only Name is set on the "ALL" entry, so its Id is Guid.Empty and IsSector is false. Insert
    /// at index 0 keeps it ahead of the real areas.
    /// </summary>
    private static void AddEmptyItemToComboList(List<ResourceOrganogramGridContract> list)
    {
        list.Insert(0, new ResourceOrganogramGridContract { Name = "ALL" });
    }

    internal static ResourcesContract Get(List<ResourceGridDto> resources, List<ResourceOrganogramDto> organogramAreas)
    {
        var contract = new ResourcesContract();
        // These Where queries are deferred, so each bucket is filtered again every time it is
        // enumerated below: once for its row list and four times for its sums.
        var available = resources.Where(s => s.ResourceMissionStatusEnum == ResourceMissionStatusEnum.Available);
        var staging = resources.Where(s => s.ResourceMissionStatusEnum == ResourceMissionStatusEnum.Staging);
        var onMission = resources.Where(s => s.ResourceMissionStatusEnum == ResourceMissionStatusEnum.Mission);
        var finished = resources.Where(s => s.ResourceMissionStatusEnum == ResourceMissionStatusEnum.Finished);
        contract.ResourcesAvailable = available.Select(s => new ResourceGridContract(s)).ToList();
        contract.ResourcesStaging = staging.Select(s => new ResourceGridContract(s)).ToList();
        contract.ResourcesMission = onMission.Select(s => new ResourceGridContract(s)).ToList();
        contract.ResourcesFinished = finished.Select(s => new ResourceGridContract(s)).ToList();
        // Each summary uses the per-row order group leaders/staff/resource leaders/total. Two
        // available resources with 1/4/1 and 2/3/0 give "3/7/1/11", and an empty bucket gives
        // "0/0/0/0".
        contract.AvailableStaff = $"{available.Sum(s => s.ActualGroupLeaderCount)}/{available.Sum(s => s.ActualStaffCount)}/{available.Sum(s => s.ActualResourceLeaderCount)}/{available.Sum(s => s.ActualGroupLeaderCount + s.ActualStaffCount + s.ActualResourceLeaderCount)}";
        contract.StagingStaff = $"{staging.Sum(s => s.ActualGroupLeaderCount)}/{staging.Sum(s => s.ActualStaffCount)}/{staging.Sum(s => s.ActualResourceLeaderCount)}/{staging.Sum(s => s.ActualGroupLeaderCount + s.ActualStaffCount + s.ActualResourceLeaderCount)}";
        contract.MissionStaff = $"{onMission.Sum(s => s.ActualGroupLeaderCount)}/{onMission.Sum(s => s.ActualStaffCount)}/{onMission.Sum(s => s.ActualResourceLeaderCount)}/{onMission.Sum(s => s.ActualGroupLeaderCount+s.ActualStaffCount+s.ActualResourceLeaderCount)}";
        contract.FinishedStaff = $"{finished.Sum(s => s.ActualGroupLeaderCount)}/{finished.Sum(s => s.ActualStaffCount)}/{finished.Sum(s => s.ActualResourceLeaderCount)}/{finished.Sum(s => s.ActualGroupLeaderCount + s.ActualStaffCount + s.ActualResourceLeaderCount)}";
        // Areas of any type other than Staging or Sector appear in neither combo list.
        contract.Stagings = organogramAreas.Where(s => s.Type == OrganogramAreaTypeEnum.Staging).Select(s => new ResourceOrganogramGridContract(s)).ToList();
        contract.Sectors = organogramAreas.Where(s => s.Type == OrganogramAreaTypeEnum.Sector).Select(s => new ResourceOrganogramGridContract(s)).ToList();
        // The "ALL" entries are inserted only after the filtered lists exist, so each one ends up
        // first.
        AddEmptyItemToComboList(contract.Stagings);
        AddEmptyItemToComboList(contract.Sectors);
        return contract;
    }
}
