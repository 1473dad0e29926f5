/*
 * Defines CRM message priorities 1 to 5 plus Empty at -1, so 0 matches no member. Only Empty has a
 * translation key; the numbered levels carry only an icon image.
 */
using Common.Attributes;

namespace Common.Enums.EntityEnums
{
    [TranslationKey("Enum_CrmMessagePriority")]
    [GenerateClientEnum]
    public enum CrmMessagePriorityEnum
    {
        [TranslationKey("CommonEnum_Empty")]
        Empty = -1,

        [Image("icon-FMSStatus1")]
        CrmPriority1 = 1,

        [Image("icon-FMSStatus2")]
        CrmPriority2 = 2,

        [Image("icon-FMSStatus3")]
        CrmPriority3 = 3,

        [Image("icon-FMSStatus4")]
        CrmPriority4 = 4,

        [Image("icon-FMSStatus5")]
        CrmPriority5 = 5,
    }
}
