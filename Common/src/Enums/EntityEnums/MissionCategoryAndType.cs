/*
 * Holds a mission category and a mission type as a settable pair, the unflattened form that
 * GetSourceValues returns.
 */
namespace Common.Enums.EntityEnums;

public class MissionCategoryAndType
{
    public MissionCategoryEnum MissionCategory { get; set; }
    public MissionTypeEnum MissionType { get; set; }
    public MissionCategoryAndType(MissionCategoryEnum missionCategory, MissionTypeEnum missionType)
    {
        MissionCategory = missionCategory;
        MissionType = missionType;
    }
}
