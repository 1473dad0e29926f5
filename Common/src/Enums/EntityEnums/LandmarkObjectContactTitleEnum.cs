/*
 * Three titles numbered 1 to 3, each with a translation key under LandmarkObject_Contact_Title_;
 * zero names none.
 */
using Common.Attributes;

namespace Common.Enums.EntityEnums
{
    [GenerateClientEnum]
    public enum LandmarkObjectContactTitleEnum
    {
        [TranslationKey("LandmarkObject_Contact_Title_Mr")]
        Mr = 1,

        [TranslationKey("LandmarkObject_Contact_Title_Mrs")]
        Mrs = 2,

        [TranslationKey("LandmarkObject_Contact_Title_Miscellaneous")]
        Miscellaneous = 3,
    }
}
