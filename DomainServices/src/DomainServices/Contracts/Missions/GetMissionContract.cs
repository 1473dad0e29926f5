/*
 * Presents one mission for reading, built from a mission DTO plus the set of mission Ids tied to
 * the current user. The constructor copies most fields one to one and wraps enum values in
 * EnumContract. It derives three values: the flattened category-and-type, the state label from
 * four flags, and whether the user is in the mission.
 */
using Common.Enums.EntityEnums;
using DomainServices.Contracts.Administration.MissionPriorities;
using DomainServices.Dto.Mission.Resources;
using DomainServices.Dto.Missions;
using Common.Enums;

namespace DomainServices.Contracts.Missions;

using Mission = DomainModel.Entitites.Mission;

public class GetMissionContract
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
    public EnumContract<MissionMapVisibleTypeEnum> MissionMapVisibleType { get; set; }
    public DateTime StartDate { get; set; }
    public DateTime? EndDate { get; set; }
    public bool HasUserInMission { get; set; }
    public double? MapLatitude { get; set; }
    public double? MapLongitude { get; set; }
    public string MapAddress { get; set; }
    /// <summary>
    /// Creator and the address fields down to PostCode have no setter. Only the mapping constructor
    /// assigns them, and the parameterless constructor leaves them null.
    /// </summary>
    public string Creator { get; }
    public string Street { get; }
    public string StreetNumber { get; }
    public string City { get; }
    public string PostCode { get; }
    public string AdditionalInformation { get; set; }
    public string ObjectName { get; set; }
    public string ObjectId { get; set; }
    public string Description { get; set; }
    public IList<MissionRelatedResourceDto> RelatedResources { get; set; }
    public bool IsLocked { get; set; }
    public bool IsDeleted { get; set; }
    public bool IsElsTakenover { get; set; }
    /// <summary>
    /// Kept here as a plain enum and also folded into MissionCategoryAndType.
    /// </summary>
    public MissionCategoryEnum MissionCategory { get; set; }
    public string? District { get; set; }
    public EnumImageContract<MissionShareStatusEnum> ShareStatus { get; set; }
    public List<Mission>? ChildMissions { get; set; }
    public Guid? ParentMissionId { get; set; }
    public MissionPriorityContract? Priority { get; set; }
    /// <summary>
    /// Leaves every property at its default, including the ones without a setter.
    /// </summary>
    public GetMissionContract()
    {

    }

    /// <summary>
    /// Both arguments must be non-null, since members of each are read without checks.
    /// </summary>
    public GetMissionContract(GetMissionDto getMissionDto, MissionIdsForUserDto missionIdsForUserDto)
    {
        Id = getMissionDto.Id;
        YearId = getMissionDto.YearId;
        DispatchNumber = getMissionDto.DispatchNumber;
        AlarmKeyword = getMissionDto.AlarmKeyword;
        AlarmDefinition = getMissionDto.AlarmDefinition;
        AlarmDetail = getMissionDto.AlarmDetail;
        MainDepartmentStation = getMissionDto.MainDepartmentStation;
        MainDepartmentStationId = getMissionDto.MainDepartmentStationId;
        StartDate = getMissionDto.StartDate;
        EndDate = getMissionDto.EndDate;
        MissionType = new EnumContract<MissionTypeEnum>(getMissionDto.MissionType);
        // The helper recombines the DTO's category and type into one flattened value.
        MissionCategoryAndType = new EnumContract<MissionCategoryAndTypeFlattened>(MissionCategoryAndTypeHelper.GetValue(getMissionDto.MissionCategory, getMissionDto.MissionType));
        MissionCategory = getMissionDto.MissionCategory;
        MissionState = new EnumContract<MissionStateEnum>(getMissionDto.MissionState);
        // The label is computed from the takeover, deletion and lock flags together with the raw
        // state. MissionState above keeps the raw state alone.
        StateLabel = new EnumContract<MissionStateLabelEnum>(MissionStateLabelHelper.GetMissionStateLabel(getMissionDto.IsElsTakenover, getMissionDto.IsDeleted, getMissionDto.IsLocked, getMissionDto.MissionState));
        IsDeleted = getMissionDto.IsDeleted;
        MissionMapVisibleType = new EnumContract<MissionMapVisibleTypeEnum>(getMissionDto.MissionMapVisibleType);
        // True only when this mission's Id appears in the user's Id list; Ids must not be null.
        HasUserInMission = missionIdsForUserDto.Ids.Contains(getMissionDto.Id);
        Creator = getMissionDto.Creator;
        Street = getMissionDto.Street;
        StreetNumber = getMissionDto.StreetNumber;
        City = getMissionDto.City;
        PostCode = getMissionDto.PostCode;
        AdditionalInformation = getMissionDto.AdditionalInformation;
        ObjectName = getMissionDto.ObjectName;
        ObjectId = getMissionDto.ObjectId;
        Description = getMissionDto.Description;
        MapLatitude = getMissionDto.MapLatitude;
        MapLongitude = getMissionDto.MapLongitude;
        MapAddress = getMissionDto.MapAddress;
        RelatedResources = getMissionDto.RelatedResources;
        IsLocked = getMissionDto.IsLocked;
        IsElsTakenover = getMissionDto.IsElsTakenover;
        District = getMissionDto.District;
        ShareStatus = getMissionDto.ShareStatus;
        // The child missions and related resources are assigned straight from the DTO without
        // copying.
        ChildMissions = getMissionDto.ChildMissions;
        ParentMissionId = getMissionDto.ParentMissionId;
        Priority = getMissionDto.Priority;
    }
}
