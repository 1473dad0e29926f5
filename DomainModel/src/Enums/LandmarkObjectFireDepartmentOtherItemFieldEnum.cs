/*
 * Two fields, Header at 1 and Notes at 2, each tagged with a TranslationKey that joins the type
 * name and the member name.
 */
using Common.Attributes;
using Common.Enums;

namespace DomainModel.Enums
{
    public enum LandmarkObjectFireDepartmentOtherItemFieldEnum
    {
        [TranslationKeyAttribute("LandmarkObjectFireDepartmentOtherItemFieldEnum_Header")]
        Header = 1,

        [TranslationKeyAttribute("LandmarkObjectFireDepartmentOtherItemFieldEnum_Notes")]
        Notes = 2
    }
}
