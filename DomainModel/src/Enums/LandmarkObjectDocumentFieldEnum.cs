/*
 * Fields of a landmark object document, numbered 1 to 4, each tagged with a TranslationKey that
 * joins the type name and the member name.
 */
using Common.Attributes;

namespace DomainModel.Enums
{
    public enum LandmarkObjectDocumentFieldEnum
    {
        [TranslationKeyAttribute("LandmarkObjectDocumentFieldEnum_LandmarkObjectDocumentTypeId")]
        LandmarkObjectDocumentTypeId = 1,

        [TranslationKeyAttribute("LandmarkObjectDocumentFieldEnum_Name")]
        Name = 2,

        [TranslationKeyAttribute("LandmarkObjectDocumentFieldEnum_Extension")]
        Extension = 3,

        [TranslationKeyAttribute("LandmarkObjectDocumentFieldEnum_HasMapAccess")]
        HasMapAccess = 4
    }
}
