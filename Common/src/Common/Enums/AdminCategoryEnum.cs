/*
 * Groups of administration items, each with a translation key; ExportItemEnum members name their
 * group through ImportCategory, and ImportFKAttribute pairs a group with an export item.
 */
using Common.Attributes;

namespace Common.Enums
{
    /// <summary>
    /// No explicit values, so members number from 0 for Dictionaries to 8 for CategoriesAndTypes,
    /// and reordering them changes each number.
    /// </summary>
    public enum AdminCategoryEnum
    {
        [TranslationKey("Administration_Dictionaries")]
        Dictionaries,
        [TranslationKey("Administration_Resources")]
        Resources,
        [TranslationKey("Administration_Victims")]
        Victims,
        [TranslationKey("Administration_TacticalMap")]
        TacticalMap,
        [TranslationKey("Administration_Users")]
        UserAdministration,
        [TranslationKey("Administration_System_Active_Directory")]
        ActiveDirectory,
        [TranslationKey("Administration_LandmarkObject")]
        LandmarkObject,
        [TranslationKey("Administration_Application")]
        Application,
        [TranslationKey("CxdfExportTreeContract_CategoriesAndTypes")]
        CategoriesAndTypes
    }
}
