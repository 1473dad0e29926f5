/*
 * Nine map layer source kinds numbered 1 to 9. Hydrants, GridLayer, GeoPackage and GeoPortal carry
 * no translation key, while the other five do.
 */
using Common.Attributes;

namespace Common.Enums.EntityEnums
{
    [GenerateClientEnum]
    public enum PredefinedMapLayerTypeEnum
    {
        [TranslationKey("PredefinedMapLayerType_File")]
        File = 1,
        [TranslationKey("PredefinedMapLayerType_URL")]
        Url = 2,
        [TranslationKey("PredefinedMapLayerType_Shapefile")]
        Shapefile = 3,
        [TranslationKey("PredefinedMapLayerType_ArcGIS")]
        ArcGISOnline = 4,
        Hydrants = 5,
        GridLayer = 6,
        [TranslationKey("PredefinedMapLayerType_Kmlfile")]
        Kmlfile = 7,
        GeoPackage = 8,
        GeoPortal = 9
    }
}
