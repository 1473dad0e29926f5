/*
 * Picks the map visibility type for a mission category: Els gets ELS, and every other category
 * gets Mission.
 */
namespace Common.Enums.EntityEnums;

public static class MissionMapVisibleTypeEnumHelper
{
    public static MissionMapVisibleTypeEnum Get(MissionCategoryEnum missionCategory)
    {
        return missionCategory switch
        {
            MissionCategoryEnum.Els => MissionMapVisibleTypeEnum.ELS,
            _ => MissionMapVisibleTypeEnum.Mission,
        };
    }
}
