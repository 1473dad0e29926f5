/*
 * GPS activity states with no explicit values, so IsAlive is 0, then 1 and 2; each carries a Color
 * byte triple and a translation key.
 */
using Common.Attributes;

namespace Common.Enums;

public enum GPSStatusEnum
{
    [Color(50, 205, 50)]
    [TranslationKey("GPSStatusEnum_IsAlive")]
    IsAlive,

    [Color(255, 140, 0)]
    [TranslationKey("GPSStatusEnum_NoActivitiesFrom5Minutes")]
    NoActivitiesFrom5Minutes,

    [Color(255, 0, 0)]
    [TranslationKey("GPSStatusEnum_NoActivitiesFrom5MinutesWithProblems")]
    NoActivitiesFrom5MinutesWithProblems
}
