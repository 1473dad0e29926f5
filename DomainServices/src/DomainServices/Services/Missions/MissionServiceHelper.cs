/*
 * Turns a mission query chosen by the caller into heat-map rows, keeping only missions that have
 * both map coordinates, and loads them asynchronously as one list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using DomainModel;
using DomainModel.Entitites;
using DomainServices.Interfaces.Missions;
using Common.Enums.EntityEnums;
using DomainServices.Contracts.Missions;
using DomainServices.Contracts.Administration.MissionPriorities;
using Dto.Missions;
using Microsoft.EntityFrameworkCore;

namespace DomainServices.Services.Missions;

internal partial class MissionService
{

    /// <summary>
    /// The caller supplies an already-filtered mission query, and this method only narrows it to
    /// mapped missions and shapes each row. isEls changes how the takeover flag is worked out, and
    /// the search contract's multi-mission switch decides whether parent missions are detected.
    /// </summary>
    public async Task<List<GetMissionListHeatMapDto>> GetMissionListForHeatMap(IQueryable<Mission> query, GetMissionSearchContract missionSearchContract, bool isEls)
    {
        // Rows missing either coordinate are dropped because a heat map cannot place them. When
        // isEls is true, a mission counts as taken over if its flag is set or it has a
        // TakeoverDate; otherwise only the flag counts. isParentMission checks the same input
        // query again for each row, so a mission is marked as a parent only if one of its children
        // is also in that filtered query. With multi-mission off, isParentMission is false for
        // every row.
        return await query
            .Where(q => q.MapLatitude != null && q.MapLongitude != null)
            .Select(x => new GetMissionListHeatMapDto()
            {
                Id = x.Id,
                StartDate = x.StartDate,
                EndDate = x.EndDate,
                YearId = x.YearId,
                DispatchNumber = x.DispatchNumber,
                AlarmKeyword = x.AlarmKeyword,
                AlarmDefinition = x.AlarmDefinition,
                AlarmDetail = x.AlarmDetail,
                MissionType = new MissionTypeContract(x.MissionType),
                MissionCategory = x.MissionCategory,
                MissionMapVisibleType = MissionMapVisibleTypeEnumHelper.Get(x.MissionCategory),
                IsLocked = x.IsLocked,
                MapLatitude = x.MapLatitude,
                MapLongitude = x.MapLongitude,
                MapAddress = x.MapAddress,
                Creator = x.CreatorUser.Name,
                HistoryInformation = x.HistoryInformation,
                UpdateDate = (DateTime?)x.DateModified,
                CreatorUserId = x.CreatorUserId,
                MainDepartmentStationId = x.MainDepartmentStationId,
                MainDepartmentStation = x.MainDepartmentStation.Name,
                Street = x.Street,
                StreetNumber = x.StreetNumber,
                City = x.City,
                PostCode = x.PostCode,
                District = x.District.Name,
                Priority = new MissionPriorityContract(x.Priority),
                IsDeleted = x.DeleteDate.HasValue,
                IsElsTakenover = !isEls ? x.IsElsTakenover : x.IsElsTakenover || x.TakeoverDate != null,
                CanShare = x.CanShare,
                SimulationStartDate = x.SimulationStartDate,
                DateCreated = x.DateCreated,
                DateModified = x.DateModified,
                MissionState = new MissionStateContract(x.MissionState, x.IsLocked),
                ParentMissionId = x.ParentMissionId,
                isParentMission = missionSearchContract.IsMultiMissionActive ? query.Any(q => q.ParentMissionId == x.Id) : false,
                isSubMission = x.ParentMissionId != null,
            }).ToListAsync();
    }


}
