using DomainModel.Entitites;
using DomainServices.Contracts.Mission.Resources;
using DomainServices.Interfaces.Resources;
using Microsoft.EntityFrameworkCore;
using Framework.DataAccess.DataContext.Repositories;

namespace DomainServices.Services.MissionServices.Organogram.Querying;

public class TroopStrengthCalculationService
{
    private readonly IRepository<OrganogramArea> _organogramAreasRepository;
    private readonly IResourceStaffSubservice _resourceStaffSubservice;
    private readonly Dictionary<Guid, OrganogramTroopStrengthCount> _strengthCache;

    public TroopStrengthCalculationService(
        IRepository<OrganogramArea> organogramAreasRepository,
        IResourceStaffSubservice resourceStaffSubservice)
    {
        _organogramAreasRepository = organogramAreasRepository;
        _resourceStaffSubservice = resourceStaffSubservice;
        _strengthCache = new Dictionary<Guid, OrganogramTroopStrengthCount>();
    }

    /// <summary>
    /// Calculates troop strength for an entire mission using single-pass algorithm
    /// </summary>
    /// <param name="missionId">Mission ID</param>
    /// <returns>Dictionary of organogram area ID to troop strength count</returns>
    public async Task<Dictionary<Guid, OrganogramTroopStrengthCount>> CalculateTroopStrengthForMission(Guid missionId)
    {
        // The cache is cleared before each mission, so an earlier mission's entries are never
        // returned; the returned dictionary is the cache itself and changes on the next call or
        // ClearCache.
        _strengthCache.Clear();

        // Load all organogram areas with their children for the mission
        var organogramAreas = await _organogramAreasRepository
            .GetMany(area => area.MissionId == missionId && area.DeleteDate == null)
            .Include(area => area.Childrens.Where(child => child.DeleteDate == null))
            .ToListAsync();

        if (!organogramAreas.Any())
        {
            // An empty mission gives an empty dictionary, never null.
            return _strengthCache;
        }

        // Batch load all resource staff data for these areas
        var organogramAreaIds = organogramAreas.Select(area => area.Id).ToList();
        var resourceStaffData = await _resourceStaffSubservice.GetResourceStaffContractForOrganogram(
            organogramAreaIds, missionId, false);

        // Create lookup dictionary for areas
        var areaLookup = organogramAreas.ToDictionary(area => area.Id);

        // Find root areas (areas without parents)
        var rootAreas = organogramAreas.Where(area => area.ParentAreaId == null).ToList();

        // Calculate troop strength starting from root areas
        foreach (var rootArea in rootAreas)
        {
            // Only areas without a parent are walked. An area whose parent is deleted or not in
            // this mission is never reached and stays out of the result, together with its
            // subtree.
            await CalculateTroopStrengthRecursive(rootArea, areaLookup, resourceStaffData);
        }

        return _strengthCache;
    }

    /// <summary>
    /// Gets troop strength for a specific organogram area from the calculated cache
    /// </summary>
    /// <param name="organogramAreaId">Organogram area ID</param>
    /// <returns>Troop strength count or null if not calculated</returns>
    public OrganogramTroopStrengthCount GetCachedTroopStrength(Guid organogramAreaId)
    {
        return _strengthCache.TryGetValue(organogramAreaId, out var strength) ? strength : null;
    }

    /// <summary>
    /// Clears the calculation cache
    /// </summary>
    public void ClearCache()
    {
        _strengthCache.Clear();
    }

    /// <summary>
    /// Recursively calculates troop strength for an area and its children
    /// Uses single-pass approach where child areas contribute to parent totals
    /// </summary>
    /// <param name="area">Current organogram area</param>
    /// <param name="areaLookup">Lookup dictionary for areas</param>
    /// <param name="resourceStaffData">Preloaded resource staff data</param>
    /// <returns>Troop strength count for this area (direct + child contributions)</returns>
    private async Task<OrganogramTroopStrengthCount> CalculateTroopStrengthRecursive(
        OrganogramArea area,
        Dictionary<Guid, OrganogramArea> areaLookup,
        Dictionary<Guid, ResourceStaffContract> resourceStaffData)
    {
        // Check cache first
        if (_strengthCache.TryGetValue(area.Id, out var cachedStrength))
        {
            // Each area is computed once. This also keeps an area reached from two parents from
            // being summed twice into its own subtree.
            return cachedStrength;
        }

        // Create strength count for this area
        var strengthCount = new OrganogramTroopStrengthCount
        {
            OrganogramAreaId = area.Id
        };

        // Add resource staff counts if available
        if (resourceStaffData.TryGetValue(area.Id, out var resourceStaff))
        {
            strengthCount.Resource.Staff = resourceStaff.StaffCount;
            strengthCount.Resource.GroupLeader = resourceStaff.GroupLeaderCount;
            strengthCount.Resource.Leader = resourceStaff.LeaderCount;
            strengthCount.Resource.Scba = resourceStaff.ScbaValue;
            // Planned counts stay zero when the staff data has no entry for this area.
            strengthCount.Resource.IsNominalStaff = resourceStaff.IsNominalStaff;
        }

        // Add actual counts
        strengthCount.Actual.Staff = area.ActualStaff;
        strengthCount.Actual.GroupLeader = area.ActualGroupLeader;
        strengthCount.Actual.Leader = area.ActualResourceLeader;
        strengthCount.Actual.Scba = area.ActualScba;

        // Process child areas
        var childAreas = area.Childrens?.Where(child => child.DeleteDate == null).ToList() ?? new List<OrganogramArea>();

        // The lookup holds only the areas loaded for this mission, so a child missing from it is
        // skipped and adds nothing.
        foreach (var childArea in childAreas)
        {
            // Get the fully loaded child area from lookup
            if (areaLookup.TryGetValue(childArea.Id, out var fullChildArea))
            {
                // Recursively calculate child troop strength
                var childStrength = await CalculateTroopStrengthRecursive(fullChildArea, areaLookup, resourceStaffData);

                // Add child contribution to parent totals
                strengthCount.AddChildCount(childStrength);
            }
        }

        // Cache the result
        _strengthCache[area.Id] = strengthCount;

        return strengthCount;
    }
}

public class TroopStrengthCount
{
    public int Staff { get; set; }
    public int GroupLeader { get; set; }
    public int Leader { get; set; }
    public int TotalStaff => Staff + GroupLeader + Leader;
    public int Scba { get; set; }
    public bool IsNominalStaff { get; set; } = false;

    /// <summary>
    /// False when every count is zero or below; that all-zero case is what lets
    /// GetEffectiveStrength fall back to Resource.
    /// </summary>
    public bool HasData => Staff > 0 || GroupLeader > 0 || Leader > 0 || Scba > 0;

    /// <summary>
    /// Format is group leaders / leaders / staff / total / carriers, not the order of the
    /// properties.
    /// </summary>
    public override string ToString() => 
        $"{GroupLeader}/{Leader}/{Staff}/{TotalStaff}/{Scba}";

    public static TroopStrengthCount operator +(TroopStrengthCount a, TroopStrengthCount b) =>
        new TroopStrengthCount
        {
            Staff = a.Staff + b.Staff,
            GroupLeader = a.GroupLeader + b.GroupLeader,
            Leader = a.Leader + b.Leader,
            Scba = a.Scba + b.Scba,
            IsNominalStaff = a.IsNominalStaff || b.IsNominalStaff
        };
   
}

/// <summary>
/// Result object containing troop strength breakdown for an organogram area
/// Used by TroopStrengthCalculationService to return calculated data
/// </summary>
public class OrganogramTroopStrengthCount
{
    public Guid OrganogramAreaId { get; set; }
    public TroopStrengthCount Resource { get; set; } = new TroopStrengthCount();
    public TroopStrengthCount Actual { get; set; } = new TroopStrengthCount();
    public TroopStrengthCount ChildAreas { get; set; } = new TroopStrengthCount();
    public List<Guid> DescendantIds { get; set; } = new List<Guid>();
    
    /// <summary>
    /// Prefers Actual over Resource as a whole, not field by field: an Actual with any count above
    /// zero hides every Resource field, even one Actual leaves at zero. Example: Actual 0/0/3/3/0
    /// and Resource 1/2/10/13/4 give 0/0/3/3/0.
    /// </summary>
    public TroopStrengthCount GetEffectiveStrength(bool summed = true) {
        var targetStrength = new TroopStrengthCount();

        if (Actual.HasData) 
            targetStrength = Actual;
        else if (Resource.HasData) 
            targetStrength = Resource;
        // With summed, the result is a new object; without it, the returned object is Actual or
        // Resource itself, so changing it changes this count.
        if (summed) 
            return targetStrength + ChildAreas;
        
        return targetStrength;
    }

    public void AddChildCount(OrganogramTroopStrengthCount childStrength)
    {
        // A null child adds nothing and records no descendant.
        if (childStrength == null) return;

        // Takes the child's own effective strength plus everything under it, so each parent total
        // already covers the whole subtree. Example: a child with actual 5 staff and grandchildren
        // adding 7 contributes 12.
        var effectiveStrength = childStrength.GetEffectiveStrength(summed: true);
        ChildAreas.Staff += effectiveStrength.Staff;
        ChildAreas.GroupLeader += effectiveStrength.GroupLeader;
        ChildAreas.Leader += effectiveStrength.Leader;
        ChildAreas.Scba += effectiveStrength.Scba;
        ChildAreas.IsNominalStaff |= effectiveStrength.IsNominalStaff;
             
        // Track descendant IDs
        DescendantIds.Add(childStrength.OrganogramAreaId);
        // Only the child's own descendants are added, and each child call runs once, so every id
        // in the subtree appears once.
        DescendantIds.AddRange(childStrength.DescendantIds);
    }
}
