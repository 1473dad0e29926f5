using Common.Attributes;

namespace Common.Enums.EntityEnums;

/// <summary>
/// How a mission is shared with a department: not at all, with full access, restricted to one
/// organogram area, or without full access. Numbers follow MissionShareStatusForUIEnum.
/// </summary>
[GenerateClientEnum]
public enum MissionShareStatusEnum
{
    [TranslationKey("MissionShareStatusEnum_NotShared")]
    [Image("icon-OrganogramShareNone")]
    NotShared = 1,

    [TranslationKey("MissionShareStatusEnum_FullyShared")]
    [Image("icon-Share")]
    FullyShared = 2,

    [TranslationKey("MissionShareStatusEnum_ViewMode")]
    [Image("icon-OrganogramShareView")]
    NotFullyShared = 3,

    [TranslationKey("MissionShareStatusEnum_PartlyShared")]
    [Image("icon-OrganogramSharePartly")]
    PartlyShared = 4,
}
