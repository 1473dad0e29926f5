using Attributes;
using Common.Attributes;

namespace Common.Enums.EntityEnums;

/// <summary>
/// The state of a mission. Numbers match the gRPC wire values (020 MissionStateEnum) where the
/// member exists there.
/// </summary>
[TranslationKey("Enum_MissionState")]
[GenerateClientEnum]
public enum MissionStateEnum
{
    [MissionState, MultiMissionState]
    [TranslationKey("Enum_MissionState_Active")]
    Active = 1,
    [MissionState, MultiMissionState]
    [TranslationKey("Enum_MissionState_Alarmed")]
    Alarmed = 2,
    [MissionState, MultiMissionState]
    [TranslationKey("Enum_MissionState_Dispatched")]
    Dispatched = 3,
    [MissionState, MultiMissionState]
    [TranslationKey("Enum_MissionState_Planned")]
    Planned = 4,
    [MissionState, MultiMissionState]
    [TranslationKey("Enum_MissionState_Inspected")]
    Inspected = 5,
    [MissionState, MultiMissionState]
    [TranslationKey("Enum_MissionState_Finished")]
    Finished = 6,
    [MissionState, MultiMissionState]
    [TranslationKey("Enum_MissionState_Cancelled")]
    Cancelled = 7,
    [MissionState, MultiMissionState]
    [TranslationKey("Enum_MissionState_Accepted")]
    Accepted = 8,
    [MissionState, MultiMissionState]
    [TranslationKey("Enum_MissionState_Declined")]
    Declined = 9,
    [MissionState, MultiMissionState]
    [TranslationKey("Enum_MissionState_Shared")]
    Shared = 10,
    [MissionState, MultiMissionState]
    [TranslationKey("Enum_MissionState_InProgress")]
    InProgress = 11,
    [MissionState, MultiMissionState]
    [TranslationKey("Enum_MissionState_ReadyToClose")]
    ReadyToClose = 12,
}
