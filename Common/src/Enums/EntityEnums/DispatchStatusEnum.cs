/*
 * Lists the dispatch states Available, Staging, Mission and Finished, numbered 1 to 4. The type is
 * marked Obsolete in favour of ResourceMissionStatusEnum, so each use produces a build warning.
 */
using Common.Attributes;

namespace Common.Enums.EntityEnums
{
    [System.Obsolete("To be removed - use ResourceMissionStatusEnum instead.")]
    [GenerateClientEnum]
    public enum DispatchStatusEnum
    {
        [TranslationKey("CommonEnum_Available")]
        Available = 1,

        [TranslationKey("CommonEnum_Staging")]
        Staging = 2,

        [TranslationKey("CommonEnum_Mission")]
        Mission = 3,

        [TranslationKey("CommonEnum_Finished")]
        Finished = 4,
    }
}
