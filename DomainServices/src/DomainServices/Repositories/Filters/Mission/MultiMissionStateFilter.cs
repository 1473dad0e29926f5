/*
 * Keeps missions whose own MissionState, or any child mission's state, is among the selected
 * multi-mission states. Unlike the type and text filters, it checks children whatever the value of
 * IsMultiMissionActive. The filter applies only when a non-empty MultiMissionState list is given.
 */
using System.Linq;
using Common.Enums.EntityEnums;
using DomainModel.Entitites;
using DomainServices.Contracts.Missions;

namespace DomainServices.Repositories.Filters.Mission;

public class MultiMissionStateFilter : EntityFilter<GetMissionSearchContract, DomainModel.Entitites.Mission>
{
    protected override bool CanBeAppliedInternal(GetMissionSearchContract searchContract)
    {
        return searchContract.Filters?.MultiMissionState?.Any() ?? false;
    }

    protected override IQueryable<DomainModel.Entitites.Mission> ApplyInternal(IQueryable<DomainModel.Entitites.Mission> entitySet,
        GetMissionSearchContract searchContract)
    {
        var multimissionState = searchContract.Filters.MultiMissionState;
        return entitySet.Where(m => 
            multimissionState.Contains(m.MissionState) ||
            m.ChildMissions.Any(c => multimissionState.Contains(c.MissionState))
        );
    }
}
