/*
 * Basemap choices, each with a client translation key except CustomBasemap, which has none.
 */
using Common.Attributes;

namespace Enums.EntityEnums;

[GenerateClientEnum]
public enum DefaultBasemapType
{
    [TranslationKey("DefaultBasemapType_None")]
    None = 0,

    [TranslationKey("DefaultBasemapType_ArcGIS")]
    ArcGIS = 1,

    [TranslationKey("DefaultMapStartPointEnum_GeoPortal")]
    GeoPortal = 2,
    CustomBasemap = 3
}
