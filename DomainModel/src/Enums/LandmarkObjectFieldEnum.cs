/*
 * Fields of a landmark object, numbered 1 to 24, each tagged with a TranslationKey built from the
 * type and member name. Two of these keys, DocumentArchiveFileCategory and DocumentArchiveFileId,
 * are also used by LandmarkObjectContactFieldEnum.
 */
using Common.Attributes;

namespace DomainModel.Enums
{
    public enum LandmarkObjectFieldEnum
    {
        [TranslationKeyAttribute("LandmarkObjectFieldEnum_ObjectId")]
        ObjectId = 1,

        [TranslationKeyAttribute("LandmarkObjectFieldEnum_OperatingFileNumber")]
        OperatingFileNumber = 2,

        [TranslationKeyAttribute("LandmarkObjectFieldEnum_SymbolId")]
        SymbolId = 3,

        [TranslationKeyAttribute("LandmarkObjectFieldEnum_LandmarkObjectTypeId")]
        LandmarkObjectTypeId = 4,

        [TranslationKeyAttribute("LandmarkObjectFieldEnum_Abbreviation")]
        Abbreviation = 5,

        [TranslationKeyAttribute("LandmarkObjectFieldEnum_Name")]
        Name = 6,

        [TranslationKeyAttribute("LandmarkObjectFieldEnum_Phone")]
        Phone = 7,

        [TranslationKeyAttribute("LandmarkObjectFieldEnum_Fax")]
        Fax = 8,

        [TranslationKeyAttribute("LandmarkObjectFieldEnum_Email")]
        Email = 9,

        /// <summary>
        /// The address parts City to StreetNumber take values 10 to 13, separate from MapAddress at
        /// 14 and the coordinates at 20 and 21.
        /// </summary>
        [TranslationKeyAttribute("LandmarkObjectFieldEnum_City")]
        City = 10,

        [TranslationKeyAttribute("LandmarkObjectFieldEnum_PostCode")]
        PostCode = 11,

        [TranslationKeyAttribute("LandmarkObjectFieldEnum_Street")]
        Street = 12,

        [TranslationKeyAttribute("LandmarkObjectFieldEnum_StreetNumber")]
        StreetNumber = 13,
	
		[TranslationKeyAttribute("LandmarkObjectFieldEnum_MapAddress")]
		MapAddress = 14,
	
		/// <summary>
		/// This key is also used by LandmarkObjectContactFieldEnum.DocumentArchiveFileCategory, so
		/// both resolve to the same translation.
		/// </summary>
		[TranslationKeyAttribute("LandmarkObjectFieldEnum_DocumentArchiveFileCategory")]
        DocumentArchiveFileCategory = 15,

        [TranslationKeyAttribute("LandmarkObjectFieldEnum_Notes")]
        Notes = 16,

        [TranslationKeyAttribute("LandmarkObjectFieldEnum_ExternalId")]
        ExternalId = 17,

        [TranslationKeyAttribute("LandmarkObjectFieldEnum_Status")]
        Status = 18,

        /// <summary>
        /// Also shared: LandmarkObjectContactFieldEnum.DocumentArchiveFileId uses this same key.
        /// </summary>
        [TranslationKeyAttribute("LandmarkObjectFieldEnum_DocumentArchiveFileId")]
        DocumentArchiveFileId = 19,

        /// <summary>
        /// The coordinates come after the archive and status fields, at 20 and 21, rather than next
        /// to MapAddress.
        /// </summary>
        [TranslationKeyAttribute("LandmarkObjectFieldEnum_MapLatitude")]
        MapLatitude = 20,

        [TranslationKeyAttribute("LandmarkObjectFieldEnum_MapLongitude")]
        MapLongitude = 21,

        /// <summary>
        /// Values 22 to 24 are the last ones; the next free value is 25.
        /// </summary>
        [TranslationKeyAttribute("LandmarkObjectFieldEnum_LegalStatusOwner")]
        LegalStatusOwner = 22,
        [TranslationKeyAttribute("LandmarkObjectFieldEnum_DocumentCreated")]
        DocumentCreated = 23,
        [TranslationKeyAttribute("LandmarkObjectFieldEnum_CPX")]
        CPX = 24
    }
}
