/*
 * Keeps missions whose end, lock or delete date falls within the requested range, and either bound
 * may be left open. The filter applies only when a range is given and it does not report IsEmpty.
 */
using DomainModel.Entitites;
using DomainServices.Contracts.Missions;

namespace DomainServices.Repositories.Filters.Mission;

public class MissionEndDateFilter : EntityFilter<GetMissionSearchContract, DomainModel.Entitites.Mission>
{
    #region Protected Methods

    protected override bool CanBeAppliedInternal(GetMissionSearchContract searchContract)
    {
        var filter = searchContract.Filters?.MissionEndDateRange;
        return filter != null && !filter.IsEmpty;
    }

    protected override IQueryable<DomainModel.Entitites.Mission> ApplyInternal(
        IQueryable<DomainModel.Entitites.Mission> entitySet,
        GetMissionSearchContract searchContract)
    {
        // Each bound is tested on its own. A mission passes the start bound if any of EndDate,
        // LockDate or DeleteDate (or, in multi-mission search, any child's) is at or after Start,
        // and passes the end bound if any of them is at or before End. The two bounds may be met
        // by different dates: an EndDate before Start together with a DeleteDate after End passes
        // both. A null date fails its comparison.
        return entitySet.Where(a =>
            (searchContract.Filters.MissionEndDateRange.Start == null ||
             a.EndDate >= searchContract.Filters.MissionEndDateRange.Start ||
             a.LockDate >= searchContract.Filters.MissionEndDateRange.Start ||
             a.DeleteDate >= searchContract.Filters.MissionEndDateRange.Start ||
             (searchContract.IsMultiMissionActive && a.ChildMissions.Any(c => c.EndDate >= searchContract.Filters.MissionEndDateRange.Start ||
                        c.LockDate >= searchContract.Filters.MissionEndDateRange.Start ||
                        c.DeleteDate >= searchContract.Filters.MissionEndDateRange.Start))) &&
            (searchContract.Filters.MissionEndDateRange.End == null ||
             a.EndDate <= searchContract.Filters.MissionEndDateRange.End ||
             a.LockDate <= searchContract.Filters.MissionEndDateRange.End ||
             a.DeleteDate <= searchContract.Filters.MissionEndDateRange.End ||
             (searchContract.IsMultiMissionActive && a.ChildMissions.Any(c => c.EndDate <= searchContract.Filters.MissionEndDateRange.End ||
                        c.LockDate <= searchContract.Filters.MissionEndDateRange.End ||
                        c.DeleteDate <= searchContract.Filters.MissionEndDateRange.End))));
    }

    #endregion
}
