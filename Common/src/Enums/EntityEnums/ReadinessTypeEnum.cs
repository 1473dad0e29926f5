/*
 * Three readiness levels, Ready, HalfTired and Tired, numbered 1 to 3, each paired with a
 * translation key and an icon name.
 */
using Common.Attributes;

namespace Common.Enums.EntityEnums
{
    public enum ReadinessTypeEnum
    {
        [TranslationKey("ReadinessTypeEnum_Ready")]
        [Image("icon-ResourcesStateAvailable")]
        Ready = 1,
        [TranslationKey("ReadinessTypeEnum_HalfTired")]
        [Image("icon-ResourcesStateHalf")]
        HalfTired = 2,
        [TranslationKey("ReadinessTypeEnum_Tired")]
        [Image("icon-ResourcesStateUnavailable")]
        Tired = 3
    }
}
