/*
 * Three radio channel modes, DMO, TMO and TMOA, numbered 1 to 3, each with a translation key.
 */
using Common.Attributes;

namespace Common.Enums.EntityEnums
{
    [GenerateClientEnum]
    public enum RadioChannelTypeEnum
    {
        [TranslationKey("RadioChannelTypeEnum_DMO")]
        DMO = 1,
        [TranslationKey("RadioChannelTypeEnum_TMO")]
        TMO = 2,
        [TranslationKey("RadioChannelTypeEnum_TMOA")]
        TMOA = 3 //Transparent mode operation - active analogue 
    }
}
