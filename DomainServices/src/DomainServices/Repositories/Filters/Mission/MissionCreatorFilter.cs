/*
 * Keeps missions whose creator user's name is in the requested creator list, or, in multi-mission
 * search, missions with a child created by one of those names. A missing or empty list makes the
 * filter not applicable.
 */
using DomainModel.Entitites;
using DomainServices.Contracts.Missions;

namespace DomainServices.Repositories.Filters.Mission
{
    public class MissionCreatorFilter : EntityFilter<GetMissionSearchContract, DomainModel.Entitites.Mission>
    {
        #region Protected Methods

        protected override bool CanBeAppliedInternal(GetMissionSearchContract searchContract)
        {
            return searchContract.Filters?.Creator?.Any() == true;
        }

        protected override IQueryable<DomainModel.Entitites.Mission> ApplyInternal(IQueryable<DomainModel.Entitites.Mission> entitySet,
            GetMissionSearchContract searchContract)
        {
            // Matches on the user's name, so every user with a listed name is matched.
            return entitySet.Where(m => searchContract.Filters.Creator.Contains(m.CreatorUser.Name) ||
                                        (searchContract.IsMultiMissionActive && m.ChildMissions.Any(cm => searchContract.Filters.Creator.Contains(cm.CreatorUser.Name))));
        }

        #endregion
    }
}
