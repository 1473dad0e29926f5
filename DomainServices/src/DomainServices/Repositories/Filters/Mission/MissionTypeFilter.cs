/*
 * Keeps missions whose MissionType is among the selected types. When IsMultiMissionActive is true,
 * a mission also passes if any child mission has a selected type. The filter applies only when
 * Filters and MissionType are non-null and non-empty.
 */
using System.Linq;
using DomainModel.Entitites;
using DomainServices.Contracts.Missions;

namespace DomainServices.Repositories.Filters.Mission;

public class MissionTypeFilter : EntityFilter<GetMissionSearchContract, DomainModel.Entitites.Mission>
{
    protected override bool CanBeAppliedInternal(GetMissionSearchContract searchContract)
    {
        return searchContract.Filters?.MissionType?.Any() ?? false;
    }

    protected override IQueryable<DomainModel.Entitites.Mission> ApplyInternal(IQueryable<DomainModel.Entitites.Mission> entitySet,
        GetMissionSearchContract searchContract)
    {
        return entitySet.Where(m =>
            searchContract.Filters.MissionType.Contains(m.MissionType) || 
            (searchContract.IsMultiMissionActive && m.ChildMissions.Any(cm => 
                searchContract.Filters.MissionType.Contains(cm.MissionType)))
        );
    }
}
