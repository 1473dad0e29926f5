/*
 * Keeps missions whose alarm keyword is in the requested list, or, in multi-mission search,
 * missions with a child that has such a keyword. A missing or empty list makes the filter not
 * applicable.
 */
using DomainModel.Entitites;
using DomainServices.Contracts.Missions;

namespace DomainServices.Repositories.Filters.Mission
{
    public class MissionKeywordFilter : EntityFilter<GetMissionSearchContract, DomainModel.Entitites.Mission>
    {
        #region Protected Methods

        protected override bool CanBeAppliedInternal(GetMissionSearchContract searchContract)
        {
            return searchContract.Filters?.AlarmKeyword?.Any() == true;
        }

        protected override IQueryable<DomainModel.Entitites.Mission> ApplyInternal(IQueryable<DomainModel.Entitites.Mission> entitySet,
            GetMissionSearchContract searchContract)
        {
            // This is an exact membership test, not a substring match on the keyword.
            return entitySet.Where(m => searchContract.Filters.AlarmKeyword.Contains(m.AlarmKeyword) ||
                                        (searchContract.IsMultiMissionActive && m.ChildMissions.Any(c => searchContract.Filters.AlarmKeyword.Contains(c.AlarmKeyword))));
        }

        #endregion
    }
}
