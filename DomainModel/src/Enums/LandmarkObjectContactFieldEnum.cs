/*
 * Fields of a landmark object contact, numbered 1 to 13, each tagged with a TranslationKey; most
 * keys join this type's name and the member name.
 */
using Common.Attributes;

namespace DomainModel.Enums
{
    public enum LandmarkObjectContactFieldEnum
    {
        [TranslationKeyAttribute("LandmarkObjectContactFieldEnum_FirstName")]
        FirstName = 1,

        [TranslationKeyAttribute("LandmarkObjectContactFieldEnum_LastName")]
        LastName = 2,

        [TranslationKeyAttribute("LandmarkObjectContactFieldEnum_Name")]
        Name = 3,

        [TranslationKeyAttribute("LandmarkObjectContactFieldEnum_ContactType")]
        ContactType = 4,

        [TranslationKeyAttribute("LandmarkObjectContactFieldEnum_Title")]
        Title = 5,

        [TranslationKeyAttribute("LandmarkObjectContactFieldEnum_Function")]
        Function = 6,

        [TranslationKeyAttribute("LandmarkObjectContactFieldEnum_Notes")]
        Notes = 7,

        /// <summary>
        /// These two use LandmarkObjectFieldEnum keys rather than this enum's prefix, so they share
        /// translation text with the landmark object's document archive fields.
        /// </summary>
        [TranslationKeyAttribute("LandmarkObjectFieldEnum_DocumentArchiveFileCategory")]
        DocumentArchiveFileCategory = 8,

        [TranslationKeyAttribute("LandmarkObjectFieldEnum_DocumentArchiveFileId")]
        DocumentArchiveFileId = 9,

        /// <summary>
        /// Values are explicit, so adding a member in the middle renumbers nothing; the next free
        /// value is 14.
        /// </summary>
        [TranslationKeyAttribute("LandmarkObjectContactFieldEnum_ContactStatus")]
        ContactStatus = 10,
        [TranslationKeyAttribute("LandmarkObjectContactFieldEnum_CountryCode")]
        CountryCode = 11,
        [TranslationKeyAttribute("LandmarkObjectContactFieldEnum_CladService")]
        CladService = 12,
        [TranslationKeyAttribute("LandmarkObjectContactFieldEnum_Number")]
        Number = 13,
    }
}
