/*
 * Decides whether the current user may open one mission and reports why not when refused. The
 * mission is looked up through the shared filtered mission query, built from a search for its id
 * and the current user session, and only the few fields needed are read back. A missing result
 * gives a not-found answer; otherwise a local check compares department stations and, for
 * simulation missions, whether a user is already logged into one of its active roles, and that
 * verdict is returned together with the mission's state label.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Common.Enums.EntityEnums;
using Contracts.Import;
using DomainModel.Entitites;
using DomainServices.Contracts.Missions;
using DomainServices.Interfaces.Administration.Common;
using DomainServices.Interfaces.Missions;
using Microsoft.EntityFrameworkCore;

namespace DomainServices.Services.Missions
{
    internal partial class MissionService : IMissionService,
        IExportableEntityService<MissionFormImportInputContract>,
        IImportableEntityService<MissionFormImportInputContract>,
        IUniqueEntityService,
        IAddableEntityService<MissionFormImportInputContract>,
        IEditableEntityService<MissionFormImportInputContract>
    {
        public async Task<CanOpenMissionResultContract> CanOpenMission(Guid missionId)
        {
            // The state filter limits the search to Active and Inactive missions, so a
            // mission in any other state is reported as not found rather than refused.
            GetMissionSearchContract search = new GetMissionSearchContract()
            {
                MissionIds = [missionId],
                Filters = new GetMissionSearchContract.GetMissionSearchFilter()
                {
                    MissionState = [MissionStateLabelEnum.Active, MissionStateLabelEnum.Inactive],
                },
            };
            // The session is read once and used twice: to build the query and later for the user's
            // department station in the open check.
            DomainServices.Contracts.Security.UserSessionContract session = await _userSessionManager.GetCurrentUserSession();
            GetMissionQueryContract queryParam = await _getMissionQueryContractCreator.Create(
                search,
                session,
                false);
            var missionsQuery = await _missionQueryingService.GetFilteredQuery(queryParam, true);
            // Only the fields used by the open check and the state label are projected, and
            // FirstOrDefaultAsync yields null when no row passes the filters.
            var mission = await missionsQuery.Select(m => new
            {
                MissionCategory = m.MissionCategory,
                MainDepartmentStationId = m.MainDepartmentStationId,
                IsElsTakenover = m.IsElsTakenover,
                IsDeleted = m.DeleteDate.HasValue,
                IsLocked = m.IsLocked,
                MissionState = m.MissionState,
            }).FirstOrDefaultAsync();

            // Null covers both an unknown id and a mission the filtered query excluded, such as
            // one outside the Active and Inactive states.
            if (mission == null)
            {
                // A not-found result sets no state, station or category.
                return new CanOpenMissionResultContract()
                {
                    CanOpen = false,
                    MissionId = missionId,
                    IsMissionExsists = false,
                    Message = "Mission not found.",
                };
            }

            (bool canOpen, string message) = await CanMissionBeOpenedByUserAsync(mission.MissionCategory, mission.MainDepartmentStationId, session.DepartmentStationId);

            // The state label is built from the takeover, deletion and lock flags plus the stored
            // state whether or not opening is allowed, so a refused caller still sees the state
            // and station.
            return new CanOpenMissionResultContract()
            {
                CanOpen = canOpen,
                Message = message,
                MissionState = MissionStateLabelHelper.GetMissionStateLabel(mission.IsElsTakenover, mission.IsDeleted, mission.IsLocked, mission.MissionState),
                MissionDepartmentStationId = mission.MainDepartmentStationId,
                MissionId = missionId,
                IsMissionExsists = true,
                MissionCategory = mission.MissionCategory
            };

            async Task<(bool Res, string Msg)> CanMissionBeOpenedByUserAsync(MissionCategoryEnum missionCategory, Guid? missionMainDepartmentStationId, Guid? userDepartmentStationId)
            {
                // This refuses only when the user has a station and the mission has none; a user
                // without a station passes this step even if the mission also has none.
                if (userDepartmentStationId != null && missionMainDepartmentStationId == null)
                {
                    return (false, "user or mission do not have a department station set.");
                }

                // Because && short-circuits, the role list is fetched only for simulation
                // missions; any role with a logged-in user blocks opening.
                bool isSimulationMissionAlreadyOpened = (missionCategory == MissionCategoryEnum.Simulation &&
                    (await GetActiveRoleListForMission(missionId))
                        .Any(x => x.IsAnyLoggedUserInSelectedMission));
                if (isSimulationMissionAlreadyOpened)
                {
                    return (false, "simulation mission is already opened by a user.");
                }
                // Success carries an empty message.
                return (true, "");
            }
        }
    }
}
