/*
 * Decontamination kinds for a victim, each with an icon and a nameof-checked resource key.
 */
using Common.Attributes;

namespace Enums.EntityEnums;

[GenerateClientEnum]
public enum VictimDecontaminationTypeEnum
{
    /// <summary>
    /// Member names differ from their keys: Decontamination maps to DecontaminationVictim and
    /// Vehicle to DecontaminationResource.
    /// </summary>
    [Image("icon-VictimsDeconVictim")]
    [TranslationKey(nameof(Resources.Library.VictimDecontaminationType.Victims_DecontaminationVictim))]
    Decontamination = 1,
    [Image("icon-VictimsDeconResource")]
    [TranslationKey(nameof(Resources.Library.VictimDecontaminationType.Victims_DecontaminationResource))]
    Vehicle = 2,
    [Image("icon-VictimsDeconStaff")]
    [TranslationKey(nameof(Resources.Library.VictimDecontaminationType.Victims_DecontaminationStaff))]
    Staff = 3
}
