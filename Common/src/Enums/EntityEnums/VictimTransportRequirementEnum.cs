/*
 * Transport requirements for a victim, each with an icon and a translation key checked by nameof
 * against the Victim resource class.
 */
using Common.Attributes;

namespace Enums.EntityEnums;

[GenerateClientEnum]
public enum VictimTransportRequirementEnum
{
    /// <summary>
    /// Values begin at 1, so zero, the default, is not a defined requirement.
    /// </summary>
    [Image("icon-VictimsStateDoctor")]
    [TranslationKey(nameof(Resources.Library.Victim.Victims_DoctorNeeded))]
    DoctorNeeded = 1,
    [Image("icon-VictimsICU")]
    [TranslationKey(nameof(Resources.Library.Victim.Victims_ICUNeeded))]
    ICUNeeded = 2,
    [Image("icon-VictimsStateIsolated")]
    [TranslationKey(nameof(Resources.Library.Victim.Victims_Isolated))]
    IsolationNeeded = 3,
    [Image("icon-VictimStateReanimation")]
    [TranslationKey(nameof(Resources.Library.Victim.Victims_ReanimationNeeded))]
    ReanimationNeeded = 4
}
