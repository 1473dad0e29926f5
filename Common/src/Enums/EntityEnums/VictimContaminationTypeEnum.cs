/*
 * Contamination kinds for a victim, each pairing an icon name with a translation key. The keys are
 * taken by nameof from the VictimContaminationType resource class, so renaming a resource entry
 * breaks compilation.
 */
using Common.Attributes;

namespace Enums.EntityEnums;

[GenerateClientEnum]
public enum VictimContaminationTypeEnum
{
    /// <summary>
    /// Values start at 1, so the default value zero names no member.
    /// </summary>
    [Image("icon-ContaminationChem")]
    [TranslationKey(nameof(Resources.Library.VictimContaminationType.Victims_Chemical))]
    Chemical = 1,
    [Image("icon-ContaminationBio")]
    [TranslationKey(nameof(Resources.Library.VictimContaminationType.Victims_Biological))]
    Biological = 2,
    [Image("icon-ContaminationRadiation")]
    [TranslationKey(nameof(Resources.Library.VictimContaminationType.Victims_Radiation))]
    Radiation = 3,
    [Image("icon-ContaminationNuclear")]
    [TranslationKey(nameof(Resources.Library.VictimContaminationType.Victims_Nuclear))]
    Nuclear = 4
}
