/*
 * Holds a mission's core identifying, timing and map fields with no logic. Unlike the other
 * contracts here, MissionCategory is wrapped in EnumContract, and the year property is spelled
 * YearID.
 */
using Common.Enums;
using Common.Enums.EntityEnums;


namespace DomainServices.Contracts.Missions;

public class MissionBaseInfoContract
{
    public int? YearID { get; set; }

    public string AlarmKeyword { get; set; }

    public string AlarmDetail { get; set; }

    public DateTime StartDate { get; set; }

    public DateTime? EndDate { get; set; }

    public string DispatchNumber { get; set; }
    
    public double? MapLongitude { get; set; }

    public double? MapLatitude { get; set; }

    public bool IsParentMission { get; set; }

    public EnumContract<MissionTypeEnum> MissionType { get; set; }

    public EnumContract<MissionCategoryEnum> MissionCategory { get; set; }

    public string Description { get; set; }

}
