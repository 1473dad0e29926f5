/*
 * Keeps missions linked to any requested department station in one of three ways: as main station,
 * through a share configuration, or, in multi-mission search, through a child mission's main
 * station. A missing or empty station list makes the filter not applicable.
 */
using DomainModel.Entitites;
using DomainServices.Contracts.Missions;

namespace DomainServices.Repositories.Filters.Mission
{
    public class MissionDepartmentStationFilter : EntityFilter<GetMissionSearchContract, DomainModel.Entitites.Mission>
    {
        #region Protected Methods

        protected override bool CanBeAppliedInternal(GetMissionSearchContract searchContract)
        {
            return searchContract.Filters?.DepartmentStations?.Any() == true;
        }

        protected override IQueryable<DomainModel.Entitites.Mission> ApplyInternal(IQueryable<DomainModel.Entitites.Mission> entitySet,
            GetMissionSearchContract searchContract)
        {
            // Share configurations without a station id are skipped. A match in any one of the
            // three branches is enough.
            return entitySet.Where(m => searchContract.Filters.DepartmentStations.Contains(m.MainDepartmentStation.Id) ||
                                        m.MissionShareConfigurations.Any(p => p.DepartmentStationId.HasValue && searchContract.Filters.DepartmentStations.Contains(p.DepartmentStationId.Value)) ||
                                       (searchContract.IsMultiMissionActive && m.ChildMissions.Any(p => searchContract.Filters.DepartmentStations.Contains(p.MainDepartmentStation.Id))));
        }

        #endregion
    }
}
