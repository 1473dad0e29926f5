/*
 * Keeps missions whose id is in MissionIds. In multi-mission search it first widens the id set
 * with the parents of those missions and, if IncludeChildMissions is set, with every child of the
 * widened set, then filters by that set.
 */
using DomainModel.Entitites;
using DomainServices.Contracts.Missions;

namespace DomainServices.Repositories.Filters.Mission;

public class MissionIdsFilter : EntityFilter<GetMissionSearchContract, DomainModel.Entitites.Mission>
{
    #region Protected Methods

    protected override bool CanBeAppliedInternal(GetMissionSearchContract searchContract)
    {
        return searchContract.MissionIds != null && searchContract.MissionIds.Count > 0;
    }

    protected override IQueryable<DomainModel.Entitites.Mission> ApplyInternal(
        IQueryable<DomainModel.Entitites.Mission> entitySet,
        GetMissionSearchContract searchContract)
    {
        if (!searchContract.IsMultiMissionActive)
        {
            return entitySet.Where(a => searchContract.MissionIds.Contains(a.Id));
        }

        var matchingIds = searchContract.MissionIds;
        // ToList runs this query at once, and the child lookup below does the same. In
        // multi-mission mode the ids are therefore fixed here, not when the returned query runs.
        var queryResult = entitySet.Where(m => matchingIds.Contains(m.Id))
            .ToList();

        var parentIds = queryResult.Where(m => m.ParentMissionId.HasValue)
            .Select(m => m.ParentMissionId!.Value)
            .ToList();
        matchingIds = matchingIds.Union(parentIds).ToList();

        if (!searchContract.IncludeChildMissions)
        {
            return entitySet.Where(m => matchingIds.Contains(m.Id));
        }

        // Example: the id set {5}, where mission 5 has parent 2, becomes {5, 2}. A child 6 of
        // mission 2 then gives {5, 2, 6}, and Union drops any repeated ids.
        var childIds = entitySet
            .Where(m => m.ParentMissionId.HasValue && matchingIds.Contains(m.ParentMissionId.Value))
            .Select(x => x.Id)
            .ToList();
        matchingIds = matchingIds.Union(childIds).ToList();

        return entitySet.Where(m => matchingIds.Contains(m.Id));
    }

    #endregion
}
