/*
 * Turns one GetMissionListDto into a list row, together with one level of child missions, for the
 * mission list. The constructor copies most values directly and wraps enums in EnumContract. It
 * derives the flattened category-and-type value and the state label through helpers, and computes
 * HasUserInMission by checking the mission's Id against the caller's set of opened missions. Each
 * child DTO is mapped inline to a GetChildMissionListContract using the same helpers and the same
 * opened-mission set. Several properties are get-only, so the constructor is the only place they
 * receive values.
 */
using System.Collections.Generic;
using System.Linq;
using Common.Enums;
using Common.Enums.EntityEnums;
using Contracts.Missions;
using DomainModel.Entitites;
using DomainServices.Contracts.Administration.MissionPriorities;
using DomainServices.Dto.Missions;

namespace DomainServices.Contracts.Missions;

public class GetMissionListContract
{
    public Guid Id { get; set; }
    public int? YearId { get; set; }
    public string DispatchNumber { get; set; }
    public string AlarmKeyword { get; set; }
    public string AlarmDefinition { get; set; }
    public string AlarmDetail { get; set; }
    public string MainDepartmentStation { get; set; }
    public Guid? MainDepartmentStationId { get; set; }
    public EnumContract<MissionTypeEnum> MissionType { get; set; }
    public EnumContract<MissionCategoryAndTypeFlattened> MissionCategoryAndType { get; set; }
    public EnumContract<MissionStateEnum> MissionState { get; set; }
    public EnumContract<MissionStateLabelEnum> StateLabel { get; set; }
    public MissionStateEnum MissionDetailedState { get; internal set; }
    public EnumContract<MissionMapVisibleTypeEnum> MissionMapVisibleType { get; set; }
    public DateTime StartDate { get; set; }
    public DateTime? EndDate { get; set; }
    public bool HasUserInMission { get; set; }
    public double? MapLatitude { get; set; }
    public double? MapLongitude { get; set; }
    public string MapAddress { get; set; }
    /// <summary>
    /// Get-only, like CreatorUserId and the address fields below: assigned once in the constructor
    /// and fixed afterwards.
    /// </summary>
    public string Creator { get; }
    public string HistoryInformation { get; }
    public Role MissionCreatorRole { get; set; }
    /// <summary>
    /// References the DTO's sequence as given, with no default, so it is null whenever the DTO's is
    /// null.
    /// </summary>
    public IEnumerable<MissionStateHistoryContract> MissionStateHistories { get; set; }
    public Guid CreatorUserId { get; }
    public string Street { get; }
    public string StreetNumber { get; }
    public string City { get; }
    public string PostCode { get; }
    public bool IsLocked { get; set; }
    public bool IsDeleted { get; set; }
    public bool IsElsTakenover { get; set; }
    public MissionCategoryEnum MissionCategory { get; set; }
    public MissionPriorityContract Priority { get; set; }
    public string District { get; set; }
    public EnumImageContract<MissionShareStatusForUIEnum> ShareStatus { get; set; }
    public EnumImageContract<MissionStateEnum> StateIcon { get; set; }
    public DateTime? SimulationStartDate { get; set; }
    public DateTime DateCreated { get; internal set; }
    public DateTime DateModified { get; internal set; }
    public Guid? ParentMissionId { get; set; }
    /// <summary>
    /// Null rather than empty when the DTO has no ChildMissions, because the mapping uses ?.Select;
    /// consumers must check for null.
    /// </summary>
    public List<GetChildMissionListContract> ChildMissions { get; set; }
    /// <summary>
    /// Lower-case flags copied straight from the DTO. They are separate from the IsParentMission
    /// and IsSubMission flags that the mapping sets on each child.
    /// </summary>
    public bool isParentMission { get; set; }
    public bool isSubMission { get; set; }
    public bool isMission { get; set; }
    public bool CanShare { get; set; }
    public string Description { get; set; }
    public string ConnectIdentifier { get; set; }
    public BraneMex.Enums.AgentTypeEnum? AgentType { get; set; }
    public ElsMissionTypeEnum? ElsMissionType { get; set; }
    /// <summary>
    /// Keeps the full OrganogramArea entity, whereas each child contract keeps only its Guid.
    /// </summary>
    public OrganogramArea MissionAsOrganogramArea { get; set; }


    /// <summary>
    /// Requires a non-null DTO and a non-null idsOfMissionsOpenedByUser. Contains runs on that
    /// sequence once for the mission and once for each child. A deferred LINQ query would therefore
    /// be re-enumerated on every call, so a materialized collection avoids repeated work.
    /// </summary>
    public GetMissionListContract(
        GetMissionListDto getMissionListDto,
        IEnumerable<Guid> idsOfMissionsOpenedByUser)
    {
        Id = getMissionListDto.Id;
        YearId = getMissionListDto.YearId;
        DispatchNumber = getMissionListDto.DispatchNumber;
        AlarmKeyword = getMissionListDto.AlarmKeyword;
        AlarmDefinition = getMissionListDto.AlarmDefinition;
        AlarmDetail = getMissionListDto.AlarmDetail;
        MainDepartmentStation = getMissionListDto.MainDepartmentStation;
        MainDepartmentStationId = getMissionListDto.MainDepartmentStationId;
        StartDate = getMissionListDto.StartDate;
        EndDate = getMissionListDto.EndDate;
        MissionType = new EnumContract<MissionTypeEnum>(getMissionListDto.MissionType);
        // Combines category and type into one flattened value through
        // MissionCategoryAndTypeHelper; each child is mapped with the same call.
        MissionCategoryAndType = new EnumContract<MissionCategoryAndTypeFlattened>(MissionCategoryAndTypeHelper.GetValue(getMissionListDto.MissionCategory, getMissionListDto.MissionType));
        MissionCategory = getMissionListDto.MissionCategory;
        Priority = getMissionListDto.Priority;

        MissionState = new EnumContract<MissionStateEnum>(getMissionListDto.MissionState);
        // MissionState carries the raw state. StateLabel is computed by the helper from the
        // takeover, deleted and locked flags together with that state, in that argument order, and
        // children use the same order.
        StateLabel = new EnumContract<MissionStateLabelEnum>(
            MissionStateLabelHelper.GetMissionStateLabel(
                getMissionListDto.IsElsTakenover,
                getMissionListDto.IsDeleted,
                getMissionListDto.IsLocked,
                getMissionListDto.MissionState));
        IsDeleted = getMissionListDto.IsDeleted;
        // The parent takes the DTO's MissionMapVisibleType as given. Each child instead gets one
        // derived from its category through MissionMapVisibleTypeEnumHelper.Get.
        MissionMapVisibleType = new EnumContract<MissionMapVisibleTypeEnum>(getMissionListDto.MissionMapVisibleType);
        // True only if this mission's Id is in the caller's set. For example, with the set {A},
        // mission A gets true while its child B gets false.
        HasUserInMission = idsOfMissionsOpenedByUser.Contains(getMissionListDto.Id);
        Creator = getMissionListDto.Creator;

        HistoryInformation = getMissionListDto.HistoryInformation;

        MissionCreatorRole = getMissionListDto.MissionCreatorRole;
        MissionStateHistories = getMissionListDto.MissionStateHistories;

        CreatorUserId = getMissionListDto.CreatorUserId;

        Street = getMissionListDto.Street;
        StreetNumber = getMissionListDto.StreetNumber;
        City = getMissionListDto.City;

        PostCode = getMissionListDto.PostCode;

        ParentMissionId = getMissionListDto.ParentMissionId;

        MapLatitude = getMissionListDto.MapLatitude;
        MapLongitude = getMissionListDto.MapLongitude;
        MapAddress = getMissionListDto.MapAddress;

        IsLocked = getMissionListDto.IsLocked;
        IsElsTakenover = getMissionListDto.IsElsTakenover;
        District = getMissionListDto.District;

        CanShare = getMissionListDto.CanShare;
        // Also the fallback for any child whose own ShareStatus is null, applied in the child
        // mapping below.
        ShareStatus = getMissionListDto.ShareStatus;

        SimulationStartDate = getMissionListDto.SimulationStartDate;

        DateCreated = getMissionListDto.DateCreated;
        DateModified = getMissionListDto.DateModified;

        ParentMissionId = getMissionListDto.ParentMissionId;
        MissionDetailedState = getMissionListDto.MissionDetailedState;
        Description = getMissionListDto.Description;
        ConnectIdentifier = getMissionListDto.ConnectIdentifier;
        AgentType = getMissionListDto.AgentType;
        ElsMissionType = getMissionListDto.ElsMissionType;

        MissionAsOrganogramArea = getMissionListDto.MissionAsOrganogramArea;
        // Maps each child DTO to a child contract, and ToList runs the lambda here once. Children
        // are forced to IsParentMission false and IsSubMission true whatever their DTO says, and a
        // null child ShareStatus takes the parent's value. Only one level is mapped, because child
        // contracts have no ChildMissions property.
        ChildMissions = getMissionListDto.ChildMissions?.Select(q => new GetChildMissionListContract
        {
            Id = q.Id,
            YearId = q.YearId,
            DispatchNumber = q.DispatchNumber,
            AlarmKeyword = q.AlarmKeyword,
            CanShare = q.CanShare,
            AlarmDetail = q.AlarmDetail,
            MissionStateHistories = q.MissionStateHistories,
            AlarmDefinition = q.AlarmDefinition,
            MainDepartmentStation = q.MainDepartmentStation,
            MainDepartmentStationId = q.MainDepartmentStationId,
            MissionType = new EnumContract<MissionTypeEnum>(q.MissionType),
            MissionCategoryAndType = new EnumContract<MissionCategoryAndTypeFlattened>(MissionCategoryAndTypeHelper.GetValue(q.MissionCategory, q.MissionType)),
            MissionCategory = q.MissionCategory,
            Priority = q.Priority,
            MissionState = new EnumContract<MissionStateEnum>(q.MissionState),
            StateLabel = new EnumContract<MissionStateLabelEnum>(
                MissionStateLabelHelper.GetMissionStateLabel(
                    q.IsElsTakenover,
                    q.IsDeleted,
                    q.IsLocked,
                    q.MissionState)),
            IsDeleted = q.IsDeleted,
            MissionMapVisibleType = new EnumContract<MissionMapVisibleTypeEnum>(MissionMapVisibleTypeEnumHelper.Get(q.MissionCategory)),
            HasUserInMission = idsOfMissionsOpenedByUser.Contains(q.Id),
            Creator = q.Creator,
            CreatorUserId = q.CreatorUserId,
            Street = q.Street,
            StreetNumber = q.StreetNumber,
            City = q.City,
            PostCode = q.PostCode,
            ParentMissionId = q.ParentMissionId,
            MapLatitude = q.MapLatitude,
            MapLongitude = q.MapLongitude,
            MapAddress = q.MapAddress,
            IsLocked = q.IsLocked,
            IsElsTakenover = q.IsElsTakenover,
            District = q.District,
            SimulationStartDate = q.SimulationStartDate,
            DateCreated = q.DateCreated,
            DateModified = q.DateModified,
            ShareStatus = q.ShareStatus ?? getMissionListDto.ShareStatus,
            IsParentMission = false,
            IsSubMission = true,
            StateIcon = q.StateIcon,
            StartDate = q.StartDate,
            Description = q.Description,
            MissionAsOrganogramArea = q.MissionAsOrganogramArea?.Id,
        }).ToList();
        // Copied as the DTO sets them and not derived from ChildMissions, so a DTO marked as a
        // parent with no children keeps isParentMission true.
        isSubMission = getMissionListDto.isSubMission;
        isParentMission = getMissionListDto.isParentMission;
        isMission = getMissionListDto.isMission;
        // The parent's icon comes from its own DTO; each child's StateIcon is copied from its
        // child DTO.
        StateIcon = getMissionListDto.StateIcon;
        MissionDetailedState = getMissionListDto.MissionDetailedState;
    }
}
