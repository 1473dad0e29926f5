/*
 * Defines map refresh options, each with a translation key and an image name, while the type
 * itself carries its own key. The values are ordinal codes from 1 to 5, not intervals, so Min2 is
 * 3 and Min5 is 4.
 */
using Common.Attributes;

namespace Common.Enums.EntityEnums;

[TranslationKey("MapRefreshType_RefreshRate")]
public enum MapRefreshType
{
    [TranslationKey("MapRefreshType_LiveStreaming"), Image("Stream_RefreshLive")]
    Live = 1,

    [TranslationKey("MapRefreshType_30Sek"), Image("Stream_Refresh30S")]
    Sek30 = 2,

    [TranslationKey("MapRefreshType_2Min"), Image("Stream_Refresh2M")]
    Min2 = 3,

    [TranslationKey("MapRefreshType_5Min"), Image("Stream_Refresh5M")]
    Min5 = 4,

    [TranslationKey("MapRefreshType_Manual"), Image("Stream_RefreshManual")]
    Manual = 5,
}
