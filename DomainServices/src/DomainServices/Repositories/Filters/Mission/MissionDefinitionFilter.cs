/*
 * Keeps missions whose alarm definition is in the requested list, or, in multi-mission search,
 * missions with a child that has such a definition. The filter is not applicable when the list is
 * missing or empty.
 */
using DomainModel.Entitites;
using DomainServices.Contracts.Missions;

namespace DomainServices.Repositories.Filters.Mission
{
    public class MissionDefinitionFilter : EntityFilter<GetMissionSearchContract, DomainModel.Entitites.Mission>
    {
        #region Protected Methods

        protected override bool CanBeAppliedInternal(GetMissionSearchContract searchContract)
        {
            return searchContract.Filters?.AlarmDefinition?.Any() == true;
        }

        protected override IQueryable<DomainModel.Entitites.Mission> ApplyInternal(IQueryable<DomainModel.Entitites.Mission> entitySet,
            GetMissionSearchContract searchContract)
        {
            // A parent mission matches through a child even when its own definition is not in the
            // list.
            return entitySet.Where(m => searchContract.Filters.AlarmDefinition.Contains(m.AlarmDefinition) ||
                                       (searchContract.IsMultiMissionActive && m.ChildMissions.Any(cm => searchContract.Filters.AlarmDefinition.Contains(cm.AlarmDefinition))));
        }

        #endregion
    }
}
