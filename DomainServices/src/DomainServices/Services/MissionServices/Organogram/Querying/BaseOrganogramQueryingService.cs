/*
 * Provides shared helpers for organogram query services: attaching department share statuses to
 * organogram items, and filling flat items, tree items and whole-organogram contracts with troop
 * strength figures. Share statuses are fetched through the mission share service for the items'
 * department station ids, then matched back onto those same items. Troop strength is computed per
 * area id for a mission by a lazily created calculation service and copied onto each item. Those
 * per-item values are then summed into organogram totals, so item strengths must be assigned
 * before the totals are aggregated.
 */
using System.Linq.Expressions;
using Common.Enums;
using Common.Enums.EntityEnums;
using DomainModel.Entitites;
using DomainServices.Contracts.Mission.Organogram;
using DomainServices.Contracts.Missions.MissionShare;
using DomainServices.Dto.Mission.Organogram;
using DomainServices.Interfaces.Missions;
using DomainServices.Interfaces.Resources;
using Framework.DataAccess.DataContext.Repositories;

namespace DomainServices.Services.MissionServices.Organogram.Querying;

/// <summary>
/// Base class for organogram querying services containing shared functionality
/// </summary>
internal abstract class BaseOrganogramQueryingService
{
    /// <summary>
    /// Filter that keeps only areas whose DeleteDate is unset; it is built once in the constructor
    /// for use in derived queries.
    /// </summary>
    protected readonly Expression<Func<OrganogramArea, bool>> WithoutDeleteDatePredicate;
    protected readonly IRepository<OrganogramArea> OrganogramAreasRepository;
    protected readonly IResourceStaffSubservice ResourceStaffSubservice;
    private readonly IMissionShareService missionShareService;
    /// <summary>
    /// Not readonly and null until the first GetTroopStrengthForMission call creates it, so a
    /// derived class may assign its own instance before that call.
    /// </summary>
    protected TroopStrengthCalculationService TroopStrengthCalculationService;

    protected BaseOrganogramQueryingService(
        IMissionShareService missionShareService,
        IRepository<OrganogramArea> organogramAreasRepository,
        IResourceStaffSubservice resourceStaffSubservice)
    {
        this.missionShareService = missionShareService;
        WithoutDeleteDatePredicate = organogramArea => organogramArea.DeleteDate == null;
        OrganogramAreasRepository = organogramAreasRepository;
        ResourceStaffSubservice = resourceStaffSubservice;
    }

    /// <summary>
    /// Only items with a DepartmentStationId contribute ids, so a list where no item has one sends
    /// an empty id set.
    /// </summary>
    protected async Task<List<MissionDepartmentsShareStatusContract>> GetShareStatuses<TEntity>(Guid missionId, List<TEntity> organogramAreas) where TEntity : GetOrganogramStandardItemDto
    {
        return await missionShareService.GetDepartmentShareStatuses(new GetShareStatusesContract()
        {
            DepartmentStationIds = organogramAreas.Where(x => x.DepartmentStationId.HasValue)
                .Select(x => x.DepartmentStationId!.Value),
            MissionId = missionId
        });
    }

    /// <summary>
    /// Mutates each item in place and returns a new list holding the same objects. Items with a
    /// station id but no matching status become NotShared; items without a station id and without a
    /// match keep whatever ShareStatus they already had.
    /// </summary>
    protected static List<TEntity> AssignShareStatus<TEntity>(List<TEntity> organogramItems, List<MissionDepartmentsShareStatusContract> shareStatuses) where TEntity : GetOrganogramStandardItemDto
    {
        return organogramItems.Select((o) =>
        {
            // When several statuses carry the same station id, the first one wins.
            var shareStatus = shareStatuses.FirstOrDefault(s => s.DepartmentStationId == o.DepartmentStationId);
            if (shareStatus is not null)
            {
                o.ShareStatus = EnumImageContract<MissionShareStatusEnum>.Get(shareStatus.Status);
            }
            else if (o.DepartmentStationId.HasValue)
            {
                o.ShareStatus = EnumImageContract<MissionShareStatusEnum>.Get(MissionShareStatusEnum.NotShared);
            }

            return o;
        }).ToList();
    }

    protected async Task<Dictionary<Guid, OrganogramTroopStrengthCount>> GetTroopStrengthForMission(Guid missionId)
    {
        // Created from this service's repository and staff subservice, then reused on later calls.
        TroopStrengthCalculationService ??= new TroopStrengthCalculationService(this.OrganogramAreasRepository,
            this.ResourceStaffSubservice);
        return await this.TroopStrengthCalculationService.CalculateTroopStrengthForMission(missionId);
    }

    protected static void AssignTroopStrength(Dictionary<Guid, OrganogramTroopStrengthCount> troopStrengthData, GetOrganogramItemContract item)
    {
        // Items with no entry in the dictionary keep their current values.
        if (!troopStrengthData.TryGetValue(item.Id, out var strengthCount))
            return;

        // Subitems and Groups show only their own staff; every other type also counts its sub-units.
        var includeChildren = item.Type != OrganogramAreaTypeEnum.Subitem && item.Type != OrganogramAreaTypeEnum.Group;
        // For example, a Subitem gets its own count only, while any other non-Group type gets its
        // count including descendants.
        var effectiveStrength = strengthCount.GetEffectiveStrength(includeChildren);

        item.ActualGroupLeader = effectiveStrength.GroupLeader;
        item.ActualResourceLeader = effectiveStrength.Leader;
        item.ActualStaff = effectiveStrength.Staff;
        item.ActualTotalStaff = effectiveStrength.TotalStaff;
        item.ActualScba = effectiveStrength.Scba;
        item.IsNominalStaff = effectiveStrength.IsNominalStaff;
        // Taken from the count regardless of includeChildren.
        item.ChildOrganogramAreaIds = strengthCount.DescendantIds; //Needed when deleting department
    }

    /// <summary>
    /// Tree items carry both figures: the Actual values and ScbaValue come from the area's own
    /// count, and the Sum values from the count that includes children.
    /// </summary>
    protected static void AssignTroopStrength(Dictionary<Guid, OrganogramTroopStrengthCount> troopStrengthData, GetOrganogramTreeItemContract item)
    {
        if (!troopStrengthData.TryGetValue(item.Id, out var strengthCount))
            return;

        var directStrength = strengthCount.GetEffectiveStrength(false);
        item.ActualGroupLeader = directStrength.GroupLeader;
        item.ActualResourceLeader = directStrength.Leader;
        item.ActualStaff = directStrength.Staff;
        item.ActualTotalStaff = directStrength.TotalStaff;
        item.ScbaValue = directStrength.Scba;
        item.IsNominalStaff = directStrength.IsNominalStaff;

        var withChildrenStrength = strengthCount.GetEffectiveStrength(true);
        item.SumGroupLeader = withChildrenStrength.GroupLeader;
        item.SumResourceLeader = withChildrenStrength.Leader;
        item.SumStaff = withChildrenStrength.Staff;
        item.SumTotalStaff = withChildrenStrength.TotalStaff;
        item.SumScbaValue = withChildrenStrength.Scba;
        item.SumIsNominalStaff = withChildrenStrength.IsNominalStaff;
    }

    /// <summary>
    /// Copies every aggregated figure, including Scba and the nominal flag, onto the flat
    /// organogram contract.
    /// </summary>
    protected static void SetAggregatedTotals(GetOrganogramContract contract, TroopStrengthCount aggregatedStrength)
    {
        contract.ActualStaff = aggregatedStrength.Staff;
        contract.ActualGroupLeader = aggregatedStrength.GroupLeader;
        contract.ActualResourceLeader = aggregatedStrength.Leader;
        contract.ActualTotalStaff = aggregatedStrength.TotalStaff;
        contract.ScbaValue = aggregatedStrength.Scba;
        contract.IsNominalStaff = aggregatedStrength.IsNominalStaff;
    }

    /// <summary>
    /// Only the staff and leader counts are set here; ScbaValue and IsNominalStaff on the tree
    /// contract are left as they were.
    /// </summary>
    protected static void SetAggregatedTotals(GetOrganogramTreeContract contract, TroopStrengthCount aggregatedStrength)
    {
        contract.ActualStaff = aggregatedStrength.Staff;
        contract.ActualGroupLeader = aggregatedStrength.GroupLeader;
        contract.ActualResourceLeader = aggregatedStrength.Leader;
        contract.ActualTotalStaff = aggregatedStrength.TotalStaff;
    }

    /// <summary>
    /// Sums the Actual values already assigned to the items, skipping Group items and adding only
    /// Staff, GroupLeader, Leader and Scba. For example, items with Staff 2 and 3 plus a Group with
    /// 4 give Staff 5. The seed instance is mutated and returned on each step.
    /// </summary>
    protected TroopStrengthCount GetAggregatedStrength<TEntity>(List<TEntity> organogramItems) where TEntity : GetOrganogramItemContract
        => organogramItems.Aggregate(new TroopStrengthCount(), (current, item) =>
        {
            if (item.Type == OrganogramAreaTypeEnum.Group)
                return current;

            current.Staff += item.ActualStaff;
            current.GroupLeader += item.ActualGroupLeader;
            current.Leader += item.ActualResourceLeader;
            current.Scba += item.ActualScba;
            return current;
        });

    protected TroopStrengthCount GetAggregatedStrength(List<GetOrganogramTreeItemContract> organogramItems)
    {
        var flattenOrgItems = new List<GetOrganogramTreeItemContract>();
        // Fills flattenOrgItems before Aggregate runs, walking depth-first with each parent before
        // its children, so nested items are summed along with top-level ones.
        FlattenOrganogramItems(organogramItems);
        return flattenOrgItems.Aggregate(new TroopStrengthCount(), (current, item) =>
        {
            // Groups are skipped at every depth, but their children are still counted because they
            // were flattened separately.
            if (item.Type == OrganogramAreaTypeEnum.Group)
                return current;

            current.Staff += item.ActualStaff;
            current.GroupLeader += item.ActualGroupLeader;
            current.Leader += item.ActualResourceLeader;
            current.Scba += item.ScbaValue;
            return current;
        });

        void FlattenOrganogramItems(IEnumerable<GetOrganogramTreeItemContract> items)
        {
            foreach (var item in items)
            {
                flattenOrgItems.Add(item);
                // A null or empty Children collection ends the recursion for that branch.
                if (item.Children != null && item.Children.Any())
                {
                    FlattenOrganogramItems(item.Children);
                }
            }
        }
    }
}
