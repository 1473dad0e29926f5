/*
 * Mission share states for display, numbered from NotShared = 1; only the first four have images.
 */
using Common.Attributes;

namespace Common.Enums;

[GenerateClientEnum]
public enum MissionShareStatusForUIEnum
{
    [TranslationKey("MissionShareStatusEnum_NotShared")]
    [Image("icon-OrganogramShareNone")]
    NotShared = 1,

    [TranslationKey("MissionShareStatusEnum_FullyShared")]
    [Image("icon-Share")]
    FullyShared,

    [TranslationKey("MissionShareStatusEnum_ViewMode")]
    [Image("icon-OrganogramShareView")]
    ViewMode,

    [TranslationKey("MissionShareStatusEnum_PartlyShared")]
    [Image("icon-OrganogramSharePartly")]
    PartlyShared,
    
    /// <summary>
    /// Shared is 5 and has a key but no image; MainUnit 6, Troop 7 and
    /// CompletedHistoryForCollectiveMission 8 carry no attributes.
    /// </summary>
    [TranslationKey("MissionShareStatusEnum_Shared")]
    Shared,

    MainUnit,

    Troop,

    CompletedHistoryForCollectiveMission
}
