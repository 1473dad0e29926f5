/*
 * Result codes numbered 1 to 11. Success is set to 1 and the other ten follow implicitly, so
 * ResourceExists is 11 and an inserted member renumbers those after it.
 */
using Common.Attributes;

namespace Common.Enums.EntityEnums
{
    [GenerateClientEnum]
    public enum ResourceAddEditResultEnum
    {
        Success = 1,
        WarningNeeded,
        SomeAddedOrFail,
        DuplicatedName,
        ResourceHasBeenAlreadyDeleted,
        MissionNotFound,
        MissionCannotBeChangedBecauseClosed,
        CreateResourceNotPossible,
        FailedDueToExistingResourceId,
        FailedDueToResourceAlreadyExistsInMission,
        ResourceExists
    }
}
