/*
 * Two contact types, Department as 1 and Person as 2, each carrying a translation key.
 */
using Common.Attributes;

namespace Common.Enums.EntityEnums
{
    [GenerateClientEnum]
    public enum LandmarkObjectContactTypeEnum
    {
        [TranslationKey("LandmarkObject_Contact_Type_Department")]
        Department = 1,

        [TranslationKey("LandmarkObject_Contact_Type_Person")]
        Person = 2,
    }
}
