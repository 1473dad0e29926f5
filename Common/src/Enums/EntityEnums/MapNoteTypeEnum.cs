/*
 * Numbers three alarm note kinds from 1 to 3, with no attributes attached.
 */
namespace Common.Enums.EntityEnums;

public enum MapNoteTypeEnum
{
    CrisisAlarm = 1,
    BriefingAlarm = 2,
    PressConferenceAlarm = 3,
}
