/*
 * Builds one page of the station cockpit mission list. Missions are filtered by the cockpit
 * filter, the department filter and any ticked alarm keywords, then ordered, counted and paged.
 * For each mission on the page, the two newest state changes are loaded. A placeholder entry comes
 * first in the result. It holds the department's predefined resources, looked up using the
 * resource ids taken from the page's missions.
 */
using Contracts.Import;
using DomainModel.Entitites;
using DomainServices.Interfaces.Missions;
using DomainServices.Settings.Sites;
using DomainServices.Settings.Core.Interfaces;
using Microsoft.EntityFrameworkCore;
using MiviZo.Attributes.OrderableProps;
using Common.Enums;
using Contracts.LogisticModule;
using Contracts.Missions;
using DomainServices.Interfaces.Administration.Common;
using Common.Enums.EntityEnums;
using Enums.PagedSort;
using Contracts.Material;

namespace DomainServices.Services.Missions
{
    internal partial class MissionService : IMissionService,
                                   IExportableEntityService<MissionFormImportInputContract>,
                                   IImportableEntityService<MissionFormImportInputContract>,
                                   IUniqueEntityService,
                                   IAddableEntityService<MissionFormImportInputContract>,
                                   IEditableEntityService<MissionFormImportInputContract>
    {
        #region Filtering and Sorting

        #region Station Cockpit

        public async Task<PagedContract<StationCockpitMissionContract, MissionOrderOptions>> GetStationCockpitList(PagedSortContract<MissionOrderOptions> pagedSortContract)
        {
            var departmentsUsageEnabled = await _siteSettingsProvider.GetValueAsync(c => c.IsDepartmentsUsageEnabled);

            var sessionInfo = _securityContextProvider.Get();
            var departmentStationId = sessionInfo.DepartmentStationId;

            // Only keywords whose flag is true count as selected. A null dictionary, or one with
            // no true flags, gives an empty list, and the filter below then lets every alarm
            // keyword through.
            var selectedAlarmKeywords = pagedSortContract.AlarmKeyword?
                .Where(kv => kv.Value)
                .Select(kv => kv.Key)
                .ToList() ?? new List<string>();

            // The query is only composed here; nothing runs until CountAsync. AsNoTracking keeps
            // the loaded entities out of the change tracker, and Include loads MissionResources
            // along with each mission.
            IQueryable<DomainModel.Entitites.Mission> query =
                _missionRepository.GetAll()
                .AsNoTracking()
                .Include(m => m.MissionResources)
                .Where(GetStationCockpitMissionFilter())
                .Where(GetStationCockpitDepartmentFilter(departmentsUsageEnabled, departmentStationId))
                .Where(m => !selectedAlarmKeywords.Any()
                            || selectedAlarmKeywords.Contains(m.AlarmKeyword))
                .ApplyOrderingFromAttribute(pagedSortContract);

            // The total is counted before Skip/Take, so it covers every matching mission, not just
            // this page.
            int totalResults = await query.CountAsync();

            query = query.Skip(pagedSortContract.Skip).Take(pagedSortContract.Take);

            var missionStateEnumType = typeof(MissionStateEnum);
            // The query is still deferred here. State entries are sorted newest first and cut to
            // two, so a mission with one state change gets a one-item list. The stored Value text
            // is parsed back into MissionStateEnum.
            var stationMissions = query
                .Select(m => new
                {
                    Mission = m,
                    History = m.MissionHistories
                    .Where(h => h.MissionField == MissionFieldEnum.MissionState)
                    .OrderByDescending(h => h.DateModified)
                    .Take(2)
                    .Select(h => new MissionStateHistoryContract
                    {
                        MissionState = (MissionStateEnum)Enum.Parse(missionStateEnumType, h.Value),
                        StateIcon = EnumImageContract<MissionStateEnum>.Get((MissionStateEnum?)Enum.Parse(missionStateEnumType, h.Value)),
                        User = h.User,
                        Role = h.Role,
                        DateModified = h.DateModified
                    })
                    .ToList()
                });

            // This runs on the paged query, so only resources of missions on this page are
            // included. Deleted resources and ones grouped under another resource are skipped. A
            // resource is also skipped if it is both working-status InMission and mission-status
            // Mission. Distinct removes ids shared by several missions.
            var missionResourceIds = await query
                .SelectMany(x => x.MissionResources.Where(x => x.DeleteDate == null
                && (x.ResourceWorkingStatusEnum != ResourceWorkingStatusEnum.InMission
                || x.ResourceMissionStatusEnum != ResourceMissionStatusEnum.Mission)
                && x.GroupingMissionResourceId == null)
                .Select(m => m.ResourceId))
                .Distinct()
                .ToListAsync();

            var result = new List<StationCockpitMissionContract>();
            // The placeholder is added on top of the paged missions. A full page therefore returns
            // Take + 1 entries, and totalResults does not count the placeholder.
            var placeholder = new StationCockpitMissionContract
            {
                IsPlaceholder = true
            };

            var departmentResources = await GetPredefinedDepartmentResources(departmentStationId, departmentsUsageEnabled, missionResourceIds);

            placeholder.Resources = departmentResources;
            placeholder.YearID = int.MaxValue;

            result.Add(placeholder);

            // This second database round trip builds each contract from the mission and its state
            // history.
            var missions = await stationMissions
                .Select(x => new StationCockpitMissionContract(x.Mission, x.History))
                .ToListAsync();

            result.AddRange(missions);

            return new PagedContract<StationCockpitMissionContract, MissionOrderOptions>(pagedSortContract, totalResults, result);
        }

        #endregion


        #endregion
    }
}
