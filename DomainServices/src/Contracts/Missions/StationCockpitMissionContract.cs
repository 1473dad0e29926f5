/*
 * Builds the station cockpit view of a mission from the mission entity plus a history list
 * supplied by the caller. It fills the base info fields, address, district, map coordinates and
 * icons, and a filtered, ordered list of the mission's resources. The parameterless constructor
 * leaves every member at its default, with IsPlaceholder false.
 */
using Common.Enums;
using Common.Enums.EntityEnums;
using Contracts.Mission;
using DomainModel.Entitites;
using DomainServices.Contracts.Missions;

namespace Contracts.Missions;

using System.Collections.Generic;
using System.Linq;

public class StationCockpitMissionContract : MissionBaseInfoContract
{
    public List<StationCockpitResourceContract> Resources { get; set; }
    public Guid Id { get; set; }
    /// <summary>
    /// Read-only alias of the base YearID.
    /// </summary>
    public int? YearId => YearID;
    public List<MissionStateHistoryContract> MissionStateHistories { get; set; }
    public District District { get; set; }
    public string City { get; set; }
    public string PostalCode { get; set; }
    public string StreetNumber { get; set; }
    public string Street { get; set; }
    public string MapAddress { get; set; }
    public bool IsPlaceholder { get; set; } = false;
    public EnumImageContract<MissionStateEnum> StateIcon { get; set; }
    public MissionMapVisibleTypeEnum MissionMapVisibleType { get; set; }
    public EnumContract<ElsMissionTypeEnum> ElsMissionType { get; set; }

    public StationCockpitMissionContract(DomainModel.Entitites.Mission x, List<MissionStateHistoryContract> history)
    {
        Id = x.Id;
        YearID = x.YearId;
        AlarmKeyword = x.AlarmKeyword;
        AlarmDetail = x.AlarmDetail;
        StartDate = x.StartDate;
        EndDate = x.EndDate;
        DispatchNumber = x.DispatchNumber;
        // True only when ChildMissions is loaded and has at least one entry.
        IsParentMission = x.ChildMissions != null && x.ChildMissions.Any();
        MissionType = new EnumContract<MissionTypeEnum>(x.MissionType);
        MissionCategory = new EnumContract<MissionCategoryEnum>(x.MissionCategory);
        Description = x.Description;
        MapAddress = x.MapAddress;
        Street = x.Street;
        StreetNumber = x.StreetNumber;
        PostalCode = x.PostCode;
        City = x.City;
        District = x.District;
        // Keeps undeleted, ungrouped resources and drops only those that are both Sleeping and
        // Finished, so a Sleeping resource that is not Finished stays. The list is sorted by
        // mission status after conversion; if MissionResources is null, Resources is null too.
        Resources = x.MissionResources?
        .Where(mr => mr.DeleteDate == null && (mr.ResourceWorkingStatusEnum != ResourceWorkingStatusEnum.Sleeping
                                                    || mr.ResourceMissionStatusEnum != ResourceMissionStatusEnum.Finished)
                                                && mr.GroupingMissionResourceId == null)
        .Select(mr => new StationCockpitResourceContract(mr))
        .OrderBy(mr => mr.ResourceMissionStatusEnum)
        .ToList();
        // Stored as passed, not derived from the mission.
        MissionStateHistories = history;
        StateIcon = EnumImageContract<MissionStateEnum>.Get(x.MissionState);
        MapLongitude = x.MapLongitude;
        MapLatitude = x.MapLatitude;
        // Map visibility is derived from the mission category.
        MissionMapVisibleType = MissionMapVisibleTypeEnumHelper.Get(x.MissionCategory);
        ElsMissionType = EnumContract<ElsMissionTypeEnum>.Get(x.ElsMissionType);
    }

    public StationCockpitMissionContract()
    {

    }
}
