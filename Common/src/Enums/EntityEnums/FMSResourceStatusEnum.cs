/*
 * Ten resource statuses, Status0 to Status9, each with its own digit as its integer value. Every
 * member attaches four strings: a Description equal to that digit, a translation key and an image
 * name that both end in the digit, and an action image name. The action image follows the
 * icon-FMSStatus plus digit pattern for eight members, and Status0 and Status5 depart from it.
 */
using Common.Attributes;
using System.ComponentModel;

namespace Common.Enums.EntityEnums
{
    [GenerateClientEnum]
    public enum FMSResourceStatusEnum
    {
        /// <summary>
        /// Status0 is 0, so a default or never-assigned value of this type reads as Status0 rather
        /// than as an unnamed value.
        /// </summary>
        [Description("0")]
        [TranslationKey("FMSResourceStatusEnum_0")]
        [Image("icon-FMSStatus0")]
        [ActionImage("icon-PriorityHigh")]
        Status0 = 0,

        [Description("1")]
        [TranslationKey("FMSResourceStatusEnum_1")]
        [Image("icon-FMSStatus1")]
        [ActionImage("icon-FMSStatus1")]
        Status1 = 1,

        [Description("2")]
        [TranslationKey("FMSResourceStatusEnum_2")]
        [Image("icon-FMSStatus2")]
        [ActionImage("icon-FMSStatus2")]
        Status2 = 2,

        [Description("3")]
        [TranslationKey("FMSResourceStatusEnum_3")]
        [Image("icon-FMSStatus3")]
        [ActionImage("icon-FMSStatus3")]
        Status3 = 3,

        [Description("4")]
        [TranslationKey("FMSResourceStatusEnum_4")]
        [Image("icon-FMSStatus4")]
        [ActionImage("icon-FMSStatus4")]
        Status4 = 4,

        /// <summary>
        /// Status5 takes icon-ResourcesStatePhone as its action image, as Status0 above takes
        /// icon-PriorityHigh, instead of an icon named after its own digit.
        /// </summary>
        [Description("5")]
        [TranslationKey("FMSResourceStatusEnum_5")]
        [Image("icon-FMSStatus5")]
        [ActionImage("icon-ResourcesStatePhone")]
        Status5 = 5,

        [Description("6")]
        [TranslationKey("FMSResourceStatusEnum_6")]
        [Image("icon-FMSStatus6")]
        [ActionImage("icon-FMSStatus6")]
        Status6 = 6,

        [Description("7")]
        [TranslationKey("FMSResourceStatusEnum_7")]
        [Image("icon-FMSStatus7")]
        [ActionImage("icon-FMSStatus7")]
        Status7 = 7,

        [Description("8")]
        [TranslationKey("FMSResourceStatusEnum_8")]
        [Image("icon-FMSStatus8")]
        [ActionImage("icon-FMSStatus8")]
        Status8 = 8,

        [Description("9")]
        [TranslationKey("FMSResourceStatusEnum_9")]
        [Image("icon-FMSStatus9")]
        [ActionImage("icon-FMSStatus9")]
        Status9 = 9,
    }
}
