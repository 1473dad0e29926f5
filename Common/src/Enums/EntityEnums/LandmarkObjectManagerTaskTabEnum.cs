/*
 * Numbers seven tabs from 1 to 7, each with a translation key under SideMenu_ObjectManagement.
 * These member names are the prefixes used by most LandmarkObjectManagerTaskSubSectionEnum
 * members.
 */
using Common.Attributes;

namespace Common.Enums.EntityEnums;

[GenerateClientEnumAttribute]
public enum LandmarkObjectManagerTaskTabEnum
{
    [TranslationKey("SideMenu_ObjectManagement_BasicData")]
    BasicData = 1,

    [TranslationKey("SideMenu_ObjectManagement_Contacts")]
    Contacts = 2,

    [TranslationKey("SideMenu_ObjectManagement_FireDepartment")]
    FireDepartment = 3,

    [TranslationKey("SideMenu_ObjectManagement_PreventiveFp")]
    PreventiveFp = 4,

    [TranslationKey("SideMenu_ObjectManagement_Rescue")]
    Rescue = 5,

    [TranslationKey("SideMenu_ObjectManagement_Hazards")]
    Hazards = 6,

    [TranslationKey("SideMenu_ObjectManagement_Documents")]
    Documents = 7,
}
