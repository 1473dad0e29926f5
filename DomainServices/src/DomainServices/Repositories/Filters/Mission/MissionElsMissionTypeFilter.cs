/*
 * Keeps missions whose ElsMissionType is among the requested types, and treats a requested Default
 * as also asking for missions with no type set. In multi-mission search, a child mission that
 * meets the same rule is enough. A missing or empty type list makes the filter not applicable.
 */
using Common.Enums.EntityEnums;
using DomainModel.Entitites;
using DomainServices.Contracts.Missions;

namespace DomainServices.Repositories.Filters.Mission;

public class MissionElsMissionTypeFilter
    : EntityFilter<GetMissionSearchContract, DomainModel.Entitites.Mission>
{
    #region Protected Methods

    protected override bool CanBeAppliedInternal(GetMissionSearchContract searchContract)
    {
        return searchContract.Filters?.ElsMissionType?.Any() == true;
    }

    protected override IQueryable<DomainModel.Entitites.Mission> ApplyInternal(
        IQueryable<DomainModel.Entitites.Mission> entitySet,
        GetMissionSearchContract searchContract)
    {
        // Example: a request of Default alone matches missions whose ElsMissionType is null, and
        // also those that store Default, since Default is itself in the list.
        var includeNone = searchContract.Filters.ElsMissionType.Contains(ElsMissionTypeEnum.Default);
        return entitySet.Where(m => (m.ElsMissionType.HasValue &&
                                     searchContract.Filters.ElsMissionType.Contains(
                                         m.ElsMissionType.Value)) ||
                                    (includeNone && m.ElsMissionType == null) ||
                                    (searchContract.IsMultiMissionActive &&
                                     m.ChildMissions.Any(cm => cm.ElsMissionType.HasValue &&
                                         searchContract.Filters.ElsMissionType.Contains(
                                             cm.ElsMissionType.Value) || includeNone && !cm.ElsMissionType.HasValue)));
    }

    #endregion
}
