/*
 * Three genders numbered 1 to 3, each with a translation key and icon name; Unknown is 1, so a
 * default zero is unnamed rather than Unknown.
 */
using Common.Attributes;

namespace Common.Enums.EntityEnums
{
    [GenerateClientEnum]
    public enum GenderEnum
    {
        [TranslationKey("GenderEnum_Unknown")]
        [Image("icon-GenderUnknown")]
        Unknown = 1,

        [TranslationKey("GenderEnum_Female")]
        [Image("icon-GenderFemale")]
        Female = 2,

        [TranslationKey("GenderEnum_Male")]
        [Image("icon-GenderMale")]
        Male = 3,
    }
}
