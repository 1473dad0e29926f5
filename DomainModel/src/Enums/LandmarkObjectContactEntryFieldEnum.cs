/*
 * Fields of a landmark object contact entry, numbered 1 to 4, each tagged with a TranslationKey
 * that joins the type name and the member name.
 */
using Common.Enums;
using Common.Attributes;
using Common;

namespace DomainModel.Enums
{
    public enum LandmarkObjectContactEntryFieldEnum
    {
        [TranslationKey("LandmarkObjectContactEntryFieldEnum_ContactEntryType")]
        ContactEntryType = 1,

        [TranslationKey("LandmarkObjectContactEntryFieldEnum_EntryValue")]
        EntryValue = 2,
        [TranslationKey("LandmarkObjectContactEntryFieldEnum_Vysilacka")]
        Vysilacka = 3,
        [TranslationKey("LandmarkObjectContactEntryFieldEnum_Name")]
        Name = 4,
    }
}
