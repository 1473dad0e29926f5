/*
 * Defines the row shapes a mission list query fills and the projection that turns each row into a
 * GetMissionListDto. A MissionListRow pairs one MissionListItem, a flat copy of the mission's list
 * columns, with an optional MissionShareConfigurationGroup holding that mission's share
 * configurations. MissionListProjection.ToMissionListDto copies the item fields across and adds
 * derived values: map visibility, share status, detailed state, state icon and the parent and
 * sub-mission flags. Those derived values also read the projection's own fields, so the same row
 * can map differently depending on the projection that maps it.
 */
using Common.Enums;
using Common.Enums.EntityEnums;
using BraneMex.Enums;
using Contracts.Import;
using Contracts.Missions;
using DomainModel.Entitites;
using DomainServices.Contracts.Administration.MissionPriorities;
using DomainServices.Contracts.Missions;
using DomainServices.Dto.Missions;
using DomainServices.Interfaces.Administration.Common;
using DomainServices.Interfaces.Missions;
using Microsoft.EntityFrameworkCore;

namespace DomainServices.Services.Missions;

internal partial class MissionService : IMissionService,
    IExportableEntityService<MissionFormImportInputContract>,
    IImportableEntityService<MissionFormImportInputContract>,
    IUniqueEntityService,
    IAddableEntityService<MissionFormImportInputContract>,
    IEditableEntityService<MissionFormImportInputContract>
{
    /// <summary>
    /// Init-only carrier for one mission's list columns. ToMissionListDto copies each property into
    /// the DTO unchanged, except that it may drop ChildMissions. MissionCategory, MissionState,
    /// ParentMissionId and MainDepartmentStationId also feed derived DTO fields.
    /// </summary>
    private sealed class MissionListItem
    {
        public Guid Id { get; init; }
        public DateTime StartDate { get; init; }
        public DateTime? EndDate { get; init; }
        public int? YearId { get; init; }
        public string DispatchNumber { get; init; }
        public string AlarmKeyword { get; init; }
        public string AlarmDefinition { get; init; }
        public string AlarmDetail { get; init; }
        public string HistoryInformation { get; init; }
        public MissionTypeEnum MissionType { get; init; }
        public MissionCategoryEnum MissionCategory { get; init; }
        public bool IsLocked { get; init; }
        public bool IsDeleted { get; init; }
        public MissionPriorityContract Priority { get; init; }
        public bool CanShare { get; init; }
        public bool IsElsTakenover { get; init; }
        public double? MapLatitude { get; init; }
        public double? MapLongitude { get; init; }
        public string MapAddress { get; init; }
        public string Creator { get; init; }
        public Guid CreatorUserId { get; init; }
        public string MainDepartmentStation { get; init; }
        public Guid? MainDepartmentStationId { get; init; }
        public string Street { get; init; }
        public string StreetNumber { get; init; }
        public string City { get; init; }
        /// <summary>
        /// Holds already-mapped DTOs of this mission's children. A null list is tolerated: without
        /// a critical incident, the mapping then treats the mission as having no children.
        /// </summary>
        public List<GetMissionListDto> ChildMissions { get; init; }
        /// <summary>
        /// Only presence matters for isSubMission, so any value marks the row as a sub-mission.
        /// </summary>
        public Guid? ParentMissionId { get; init; }
        public string PostCode { get; init; }
        public string District { get; init; }
        public DateTime? SimulationStartDate { get; init; }
        public DateTime DateCreated { get; init; }
        public DateTime DateModified { get; init; }
        public string Description { get; init; }
        public Role MissionCreatorRole { get; init; }
        public IEnumerable<MissionStateHistoryContract> MissionStateHistories { get; init; }
        public MissionStateEnum MissionState { get; init; }
        public string ConnectIdentifier { get; init; }
        public AgentTypeEnum? AgentType { get; init; }
        public ElsMissionTypeEnum? ElsMissionType { get; init; }
        public OrganogramArea MissionAsOrganogramArea { get; init; }
    }

    /// <summary>
    /// Collects the share configurations of one mission under its MissionId, so the mapping can
    /// pass them to the share-status check as one sequence.
    /// </summary>
    private sealed class MissionShareConfigurationGroup
    {
        public Guid MissionId { get; init; }
        public IEnumerable<MissionShareConfigurationDto> Configurations { get; init; }
    }

    private sealed class MissionListRow
    {
        public MissionListItem mission { get; init; }
        /// <summary>
        /// Null when the mission has no share group. The mapping then passes null configurations to
        /// GetShareStatusForDepartment instead of dereferencing a missing group.
        /// </summary>
        public MissionShareConfigurationGroup? missionShareConfiguration { get; init; }
    }

    private sealed partial class MissionListProjection
    {
        /// <summary>
        /// Builds a fresh list DTO from one row without changing the row. Besides the row, it reads
        /// the projection's departmentStationId, missionQueryContract, isCriticalIncidentActive and
        /// childMissionQuery.
        /// </summary>
        public GetMissionListDto ToMissionListDto(MissionListRow x)
        {
            // MissionDetailedState receives the same value as MissionState. For a parent
            // selection, ChildMissions is left null, but isParentMission still reads the row's own
            // child list, so the flag survives. With a critical incident active, isParentMission
            // instead asks childMissionQuery whether any entry names this mission's Id as its
            // parent. Otherwise, ChildMissions?.Count() > 0 is a lifted int? comparison: a null
            // list gives null > 0, which is false, and two children give 2 > 0, which is true.
            var mission = new GetMissionListDto
                {
                    Id = x.mission.Id,
                    MissionStateHistories = x.mission.MissionStateHistories,
                    MissionCreatorRole = x.mission.MissionCreatorRole,
                    StartDate = x.mission.StartDate,
                    EndDate = x.mission.EndDate,
                    YearId = x.mission.YearId,
                    DispatchNumber = x.mission.DispatchNumber,
                    AlarmKeyword = x.mission.AlarmKeyword,
                    AlarmDefinition = x.mission.AlarmDefinition,
                    AlarmDetail = x.mission.AlarmDetail,
                    HistoryInformation = x.mission.HistoryInformation,
                    MissionType = x.mission.MissionType,
                    MissionCategory = x.mission.MissionCategory,
                    Priority = x.mission.Priority,
                    IsLocked = x.mission.IsLocked,
                    IsDeleted = x.mission.IsDeleted,
                    CanShare = x.mission.CanShare,
                    IsElsTakenover = x.mission.IsElsTakenover,
                    MapLatitude = x.mission.MapLatitude,
                    MapLongitude = x.mission.MapLongitude,
                    MapAddress = x.mission.MapAddress,
                    Creator = x.mission.Creator,
                    CreatorUserId = x.mission.CreatorUserId,
                    MainDepartmentStation = x.mission.MainDepartmentStation,
                    MainDepartmentStationId = x.mission.MainDepartmentStationId,
                    Street = x.mission.Street,
                    StreetNumber = x.mission.StreetNumber,
                    City = x.mission.City,
                    PostCode = x.mission.PostCode,
                    MissionMapVisibleType = MissionMapVisibleTypeEnumHelper.Get(x.mission.MissionCategory),
                    District = x.mission.District,
                    ShareStatus = GetShareStatusForDepartment(
                        departmentStationId, 
                        missionQueryContract.IdOfCurrentDepartmentWithItsChildren, 
                        x.mission.MainDepartmentStationId, 
                        x.missionShareConfiguration?.Configurations),
                    SimulationStartDate = x.mission.SimulationStartDate,
                    DateCreated = x.mission.DateCreated,
                    DateModified = x.mission.DateModified,
                    MissionState = x.mission.MissionState,
                    MissionDetailedState = x.mission.MissionState,
                    ChildMissions = missionQueryContract.IsParentSelection ? null : x.mission.ChildMissions?.ToList(),
                    ParentMissionId = x.mission.ParentMissionId,
                    isSubMission = x.mission.ParentMissionId.HasValue,
                    isParentMission = isCriticalIncidentActive
                        ? childMissionQuery.Any(q => q.ParentMissionId == x.mission.Id)
                        : x.mission.ChildMissions?.Count() > 0,
                    StateIcon = EnumImageContract<MissionStateEnum>.Get(x.mission.MissionState),
                    Description = x.mission.Description,
                    ConnectIdentifier = x.mission.ConnectIdentifier,
                    AgentType = x.mission.AgentType,
                    ElsMissionType = x.mission.ElsMissionType,
                    MissionAsOrganogramArea = x.mission.MissionAsOrganogramArea
                };
            // Returns a new instance for each call.
            return mission;
        }
    }
}
