/*
 * Lists the care symbols, each pairing a translation key with an image; None is 1 here, so 0 is
 * not a member.
 */
using Common.Attributes;

namespace Common.Enums.EntityEnums
{
    [Symbol]
    public enum CareEnum
    {
        [TranslationKey("SE_none")]
        [Image("se_None")]
        None = 1,

        [TranslationKey("SE_care")]
        [Image("se_331_care")]
        Care = 2,


        [TranslationKey("SE_counseling")]
        [Image("se_332_spiritual")]
        Spiritual = 3,


        [TranslationKey("SE_temporary_accommodation")]
        [Image("se_333_acomodation")]
        Acomodation = 4,

    }
}
