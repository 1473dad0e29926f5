/*
 * Three health symbol choices numbered 1 to 3, each with an SE_ translation key and an se_ image
 * name.
 */
using Common.Attributes;

namespace Common.Enums.EntityEnums
{
    /// <summary>
    /// Marked Symbol like FireProtectionEnum, and None repeats that enum's key and image.
    /// </summary>
    [Symbol]
    public enum HealthEnum
    {
        //Kein
        [TranslationKey("SE_none")]
        [Image("se_None")]
        None = 1,

        //Rettungsdienst und Sanitätsdienst, Sanitäter
        [TranslationKey("SE_rescue_service_medical_service_health_care")]
        [Image("se_321_healthcare")]
        Healthcare = 2,

        //Ärztliche Versorgung
        [TranslationKey("SE_medical_care")]
        [Image("se_322_doctor")]
        Doctor = 3,
    }
}
