/*
 * Builds the page of mission rows shown in the mission data grid from two prepared mission queries
 * held on the service. LoadDataGridMissions projects one page of missions from listingQuery. It
 * then loads share configurations for every mission in filteredQuery and left-joins the two in
 * memory by mission id. Settings held elsewhere on the service decide which projected values are
 * filled and whether the page is reordered by share status: the ELS flag, department usage, the
 * multi-mission switch and the sort column. Both query fields must be assigned before the method
 * runs.
 */
using DomainModel.Common.Entities.Abstractions;
using Common.Attributes;
using Common.Enums.EntityEnums;
using Contracts.Import;
using Contracts.Missions;
using DomainModel.Entitites;
using DomainServices.Contracts.Administration.MissionPriorities;
using DomainServices.Contracts.Missions;
using DomainServices.Dto.Missions;
using DomainServices.Exceptions;
using DomainServices.Interfaces.Administration.Common;
using DomainServices.Interfaces.Missions;
using Microsoft.EntityFrameworkCore;
using System.Linq.Expressions;
using System.Text.Json;
using Common.Enums;

namespace DomainServices.Services.Missions;

internal partial class MissionService : IMissionService,
    IExportableEntityService<MissionFormImportInputContract>,
    IImportableEntityService<MissionFormImportInputContract>,
    IUniqueEntityService,
    IAddableEntityService<MissionFormImportInputContract>,
    IEditableEntityService<MissionFormImportInputContract>
{
    #region Fields

    /// <summary>
    /// Source of the grid rows; it is projected and cut to one page by the Skip and Take values of
    /// the current search filters.
    /// </summary>
    private IQueryable<Mission> listingQuery;
    /// <summary>
    /// Source of the share configuration rows; it is read without paging, so shares are fetched for
    /// every mission it yields, not only for the missions of the current page.
    /// </summary>
    private IQueryable<Mission> filteredQuery;

    #endregion

    /// <summary>
    /// Awaits the paged mission projection first and the share rows second, then merges them in
    /// memory and returns one contract per mission on the page; an empty page gives an empty list.
    /// </summary>
    private async Task<List<GetMissionListContract>> LoadDataGridMissions()
    {
        // Paging comes after the projection, so Skip and Take count missions. YearId prefers
        // GlobalYearId and falls back to YearId. With isEls set, a mission also counts as taken
        // over once TakeoverDate is set. The station name is filled only when department usage is
        // on and a station id exists. ChildMissions stays null unless multi-mission mode is
        // active. MissionStateHistories keeps the two newest state entries, newest first.
        // MissionCreatorRole takes the role of the oldest state entry, or null when there is none.
        // A mission without a district gets an empty string.
        var missions = await listingQuery
            .Select(x => new
            {
                x.Id,
                x.StartDate,
                x.EndDate,
                YearId = x.GlobalYearId ?? x.YearId,
                x.DispatchNumber,
                x.Description,
                x.AlarmKeyword,
                x.AlarmDefinition,
                x.AlarmDetail,
                x.MissionType,
                x.MissionCategory,
                x.IsLocked,
                IsDeleted = x.DeleteDate.HasValue,
                Priority = new MissionPriorityContract(x.Priority),
                x.CanShare,
                IsElsTakenover = !isEls ? x.IsElsTakenover : x.IsElsTakenover || x.TakeoverDate != null,
                x.MapLatitude,
                x.MapLongitude,
                x.MapAddress,
                Creator = x.CreatorUser.Name,
                x.CreatorUserId,
                MainDepartmentStation = isDepartmentsUsageEnabled && x.MainDepartmentStationId.HasValue
                    ? x.MainDepartmentStation.Name
                    : null,
                x.MainDepartmentStationId,
                x.Street,
                x.StreetNumber,
                x.City,
                ChildMissions = missionSearchContract.IsMultiMissionActive
                    ? childMissionQuery
                        .Where(q => q.ParentMissionId == x.Id)
                        .Select(c => GetMissionDTO(
                            c,
                            c.MissionHistories
                                .Where(h => h.MissionField == MissionFieldEnum.MissionState)
                                .OrderByDescending(h => h.DateModified)
                                .Take(2)
                                .Select(m => new MissionStateHistoryContract
                                {
                                    MissionState = (MissionStateEnum)Enum.Parse(missionStateEnumType, m.Value),
                                    StateIcon = EnumImageContract<MissionStateEnum>.Get((MissionStateEnum)Enum.Parse(missionStateEnumType, m.Value)),
                                    User = m.User,
                                    Role = m.Role,
                                    DateModified = m.DateModified
                                }),
                            isDepartmentsUsageEnabled && c.MainDepartmentStationId.HasValue
                                ? c.MainDepartmentStation.Name
                                : null))
                        .ToList()
                    : null,
                x.ParentMissionId,
                x.PostCode,
                District = x.District != null ? x.District.Name : string.Empty,
                x.SimulationStartDate,
                x.DateCreated,
                x.DateModified,
                x.HistoryInformation,
                MissionCreatorRole = x.MissionHistories
                            .Where(h => h.MissionField == MissionFieldEnum.MissionState)
                            .OrderBy(h => h.DateModified)
                            .Select(m => m.Role)
                            .FirstOrDefault(),
                MissionStateHistories = x.MissionHistories
                            .Where(h => h.MissionField == MissionFieldEnum.MissionState)
                            .OrderByDescending(h => h.DateModified)
                            .Take(2)
                            .Select(m => new MissionStateHistoryContract
                            {
                                MissionState = (MissionStateEnum)Enum.Parse(missionStateEnumType, m.Value),
                                StateIcon = EnumImageContract<MissionStateEnum>.Get((MissionStateEnum)Enum.Parse(missionStateEnumType, m.Value)),
                                User = m.User,
                                Role = m.Role,
                                DateModified = m.DateModified
                            }),
                x.MissionState,
                x.ConnectIdentifier,
                x.AgentType,
                x.ElsMissionType,
                x.MissionAsOrganogramArea
            })
            .Skip(missionQueryContract.SearchContract.Filters.Skip)
            .Take(missionQueryContract.SearchContract.Filters.Take)
            .ToListAsync();

        // Flattens every share configuration of the filtered missions into plain rows that carry
        // only the four columns the list needs.
        var missionShares = await filteredQuery
            .SelectMany(x => x.MissionShareConfigurations)
            .Select(x => new { x.MissionId, x.DepartmentStationId, x.OrganogramAreaId, x.HasFullAccess })
            .ToListAsync();

        // Grouped in memory so that each mission id appears once; for example, three share rows of
        // mission 7 become one entry holding three contracts built by GetContractForMissionList.
        var missionShareConfigurations = missionShares
            .GroupBy(x => x.MissionId)
            .Select(x => new { MissionId = x.Key, MissionShareConfigurations = x.Select(x => x.GetContractForMissionList()) })
            .ToList();

        // GroupJoin followed by SelectMany with DefaultIfEmpty is a left outer join. The right
        // side holds at most one group per mission id, so each mission yields exactly one row. A
        // mission with shares gets its group's contracts. A mission without shares keeps
        // ShareConfiguration null, so its MissionShareConfigurations is null rather than empty.
        // The sequence is still lazy at this point.
        var missionList = missions
            .GroupJoin(
                missionShareConfigurations,
                x => x.Id,
                y => y.MissionId,
                (mission, shareConfigurations) => new
                {
                    Mission = mission,
                    ShareConfigurations = shareConfigurations
                })
            .SelectMany(
                x => x.ShareConfigurations.DefaultIfEmpty(),
                (x, shareConfiguration) => new
                {
                    x.Mission,
                    ShareConfiguration = shareConfiguration
                })
            .Select(result => new GetMissionListDto
            {
                Id = result.Mission.Id,
                StartDate = result.Mission.StartDate,
                EndDate = result.Mission.EndDate,
                YearId = result.Mission.YearId,
                DispatchNumber = result.Mission.DispatchNumber,
                Description = result.Mission.Description,
                AlarmKeyword = result.Mission.AlarmKeyword,
                AlarmDefinition = result.Mission.AlarmDefinition,
                AlarmDetail = result.Mission.AlarmDetail,
                MissionType = result.Mission.MissionType,
                MissionCategory = result.Mission.MissionCategory,
                IsLocked = result.Mission.IsLocked,
                IsDeleted = result.Mission.IsDeleted,
                Priority = result.Mission.Priority,
                CanShare = result.Mission.CanShare,
                CanElsTakeOver = result.Mission.IsElsTakenover,
                MapLatitude = result.Mission.MapLatitude,
                MapLongitude = result.Mission.MapLongitude,
                MapAddress = result.Mission.MapAddress,
                Creator = result.Mission.Creator,
                CreatorUserId = result.Mission.CreatorUserId,
                Department = result.Mission.MainDepartmentStation,
                DepartmentId = result.Mission.MainDepartmentStationId,
                Street = result.Mission.Street,
                StreetNumber = result.Mission.StreetNumber,
                City = result.Mission.City,
                ChildMissions = result.Mission.ChildMissions,
                ParentMissionId = result.Mission.ParentMissionId,
                PostCode = result.Mission.PostCode,
                District = result.Mission.District,
                SimulationStartDate = result.Mission.SimulationStartDate,
                DateCreated = result.Mission.DateCreated,
                DateModified = result.Mission.DateModified,
                HistoryInformation = result.Mission.HistoryInformation,
                MissionCreatorRole = result.Mission.MissionCreatorRole,
                MissionStateHistories = result.Mission.MissionStateHistories,
                MissionState = result.Mission.MissionState,
                ConnectIdentifier = result.Mission.ConnectIdentifier,
                AgentType = result.Mission.AgentType,
                ElsMissionType = result.Mission.ElsMissionType,
                MissionAsOrganogramArea = result.Mission.MissionAsOrganogramArea,
                MissionShareConfigurations = result.ShareConfiguration?.MissionShareConfigurations
            });

        // Only the share status column needs a custom order, which
        // mappingService.SortByShareStatus supplies; every other column keeps the order in which
        // missions came back from listingQuery. The sort works on rows that are already paged, so
        // it reorders the current page only.
        var missionListDtos = missionSearchContract.SortColumn == MissionFilterSortColumn.ShareStatus
            ? mappingService.SortByShareStatus(missionSearchContract, missionList)
            : missionList;

        // Enumerates the joined sequence once here and converts each DTO to the contract returned
        // to callers.
        return missionListDtos
            .Select(missionDto => missionDto.GetContract()).ToList();
    }

}
