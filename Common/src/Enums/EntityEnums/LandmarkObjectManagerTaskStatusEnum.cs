/*
 * Five task statuses numbered 1 to 5, each with a translation key under
 * Enum_LandmarkObjectManagerTaskStatus_ and an icon name. Icon names do not all echo member names:
 * Authorized uses icon-Forward and Deployed uses icon-Check.
 */
using Common.Attributes;

namespace Common.Enums.EntityEnums
{
    [GenerateClientEnum]
    public enum LandmarkObjectManagerTaskStatusEnum
    {
        [TranslationKey("Enum_LandmarkObjectManagerTaskStatus_Open")]
        [Image("icon-MsgOpen")]
        Open = 1,

        [TranslationKey("Enum_LandmarkObjectManagerTaskStatus_Running")]
        [Image("icon-MsgRunning")]
        Running = 2,

        [TranslationKey("Enum_LandmarkObjectManagerTaskStatus_Correction")]
        [Image("icon-Correction")]
        Correction = 3,

        [TranslationKey("Enum_LandmarkObjectManagerTaskStatus_Authorized")]
        [Image("icon-Forward")]
        Authorized = 4,

        [TranslationKey("Enum_LandmarkObjectManagerTaskStatus_Deployed")]
        [Image("icon-Check")]
        Deployed = 5,
    }
}
