/*
 * Derives share status from a share configuration: any organogram area id means PartlyShared
 * regardless of the access flag; otherwise the flag chooses FullyShared or NotFullyShared.
 */
namespace Common.Enums.EntityEnums;

public static class MissionShareStatusEnumHelper
{
    public static MissionShareStatusEnum GetShareStatus(
        bool missionShareConfigurationHasFullAccess,
        Guid? missionShareConfigurationOrganogramAreaId
        )
    {
        if (missionShareConfigurationOrganogramAreaId != null)
        {
            return MissionShareStatusEnum.PartlyShared;
        }

        return missionShareConfigurationHasFullAccess ? MissionShareStatusEnum.FullyShared : MissionShareStatusEnum.NotFullyShared;
    }
}
