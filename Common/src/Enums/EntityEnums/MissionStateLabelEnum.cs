using Common.Attributes;

namespace Common.Enums.EntityEnums;

/// <summary>
/// The label shown for a mission's state in lists; see MissionStateLabelHelper.
/// </summary>
[GenerateClientEnum]
public enum MissionStateLabelEnum
{
    [TranslationKey("Enum_MissionStateLabel_Active")]
    Active = 1,
    [TranslationKey("Enum_MissionStateLabel_Inactive")]
    Inactive = 2,
    [TranslationKey("Enum_MissionStateLabel_Deleted")]
    Deleted = 3,
    [TranslationKey("Enum_MissionStateLabel_ElsTakenOver")]
    ElsTakenOver = 4,
}
