/*
 * Two availability states, Alarmed = 1 and Available = 2, each with a translation key and a
 * component image path.
 */
using Common.Attributes;

namespace Common.Enums.EntityEnums
{
    [TranslationKey("Enum_AvailableResourceState")]
    public enum ResourceAvailableStateEnum
    {
        [TranslationKey("CommonEnum_Alarmed")]
        [Image("/CommandX;component/Content/Images/bell.png")]
        Alarmed = 1,
        [TranslationKey("CommonEnum_Available")]
        [Image("/CommandX;component/Content/Images/check.png")]
        Available = 2,
    }
}
