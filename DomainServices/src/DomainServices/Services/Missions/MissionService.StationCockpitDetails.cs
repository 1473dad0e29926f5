/*
 * Returns station-cockpit contracts for the requested missions, each carrying up to its two newest
 * mission-state changes. One query combines a cockpit filter, a department filter built from a
 * site setting and the caller's department station, and the id list, then projects each mission
 * with its history.
 */
using Common.Enums;
using Common.Enums.EntityEnums;
using Contracts.Import;
using Contracts.Missions;
using DomainModel.Entitites;
using DomainServices.Contracts.Common;
using DomainServices.Interfaces.Administration.Common;
using DomainServices.Interfaces.Missions;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace DomainServices.Services.Missions;

internal partial class MissionService : IMissionService, IExportableEntityService<MissionFormImportInputContract>, IImportableEntityService<MissionFormImportInputContract>, IUniqueEntityService, IAddableEntityService<MissionFormImportInputContract>, IEditableEntityService<MissionFormImportInputContract>
{
    public async Task<List<StationCockpitMissionContract>> GetStationCockpitListDetails(List<Guid> missionIds)
    {
        var securityContext = _securityContextProvider.Get();
        // The setting and the caller's department station together decide how the department
        // filter restricts missions.
        var departmentsUsageEnabled = await _siteSettingsProvider.GetValueAsync(c => c.IsDepartmentsUsageEnabled);
        var departmentStation = securityContext.DepartmentStationId;

        // Entities are read without change tracking and carry their resources; an empty id list
        // yields no missions.
        var missions = _missionRepository
            .GetAll()
            .AsNoTracking()
            .Include(m => m.MissionResources)
            .Where(GetStationCockpitMissionFilter())
            .Where(GetStationCockpitDepartmentFilter(departmentsUsageEnabled, departmentStation))
            .Where(m => missionIds.Contains(m.Id));

        var missionStateEnumType = typeof(MissionStateEnum);
        // Only state-change entries are kept, newest first, at most two; each stored value is
        // parsed back into the state enum, and a value that does not parse makes Enum.Parse throw.
        var missionHistories = missions.Select(m => new
        {
            Mission = m,
            History = m.MissionHistories
                .Where(h => h.MissionField == MissionFieldEnum.MissionState)
                .OrderByDescending(h => h.DateModified)
                .Take(2)
                .Select(h => new MissionStateHistoryContract
                {
                    MissionState = (MissionStateEnum)Enum.Parse(missionStateEnumType, h.Value),
                    StateIcon = EnumImageContract<MissionStateEnum>.Get((MissionStateEnum?)(MissionStateEnum)Enum.Parse(missionStateEnumType, h.Value)),
                    User = h.User,
                    Role = h.Role,
                    DateModified = h.DateModified
                })
                .ToList()
        })
        .Select(x => new StationCockpitMissionContract(x.Mission, x.History));

        // Nothing runs against the database until here.
        return await missionHistories.ToListAsync();
    }

}
