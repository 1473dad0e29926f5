/*
 * Offers the default map start point as none, a predefined setting or the device location,
 * numbered 1 to 3, with a translation key on each.
 */
using Common.Attributes;

namespace Common.Enums.EntityEnums
{
    [GenerateClientEnum]
    public enum DefaultMapStartPointEnum
    {
        [TranslationKey("DefaultMapStartPointEnum_None")]
        None = 1,

        [TranslationKey("DefaultMapStartPointEnum_PredefinedSetting")]
        PredefinedSetting = 2,

        [TranslationKey("DefaultMapStartPointEnum_DeviceLocation")]
        DeviceLocation = 3,
    }
}
