/*
 * Victim condition states, numbered 1 to 6 with no zero member. Each has an icon name and a
 * translation key bound by nameof to the VictimState resource class, so a missing resource entry
 * stops the build.
 */
using Common.Attributes;

namespace Enums.EntityEnums;

[GenerateClientEnum]
public enum VictimStateTypeEnum
{
    [Image("icon-VictimsStateOxygen")]
    [TranslationKey(nameof(Resources.Library.VictimState.Victims_NeedsOxygen))]
    Oxygen = 1,
    [Image("icon-VictimsStateMonitor")]
    [TranslationKey(nameof(Resources.Library.VictimState.Victims_Monitored))]
    Monitored = 2,
    [Image("icon-VictimsStateIntubated")]
    [TranslationKey(nameof(Resources.Library.VictimState.Victims_Intubated))]
    Intubated = 3,
    [Image("icon-VictimsStateVentilated")]
    [TranslationKey(nameof(Resources.Library.VictimState.Victims_Ventilated))]
    Ventilated = 4,
    [Image("icon-VictimStateReanimated")]
    [TranslationKey(nameof(Resources.Library.VictimState.Victims_Reanimated))]
    Reanimated = 5,
    /// <summary>
    /// PSNV uses the icon-GCSVerbal image rather than an icon named after VictimsState like most of
    /// its siblings.
    /// </summary>
    [Image("icon-GCSVerbal")]
    [TranslationKey(nameof(Resources.Library.VictimState.Victims_PSNV))]
    PSNV = 6
}
