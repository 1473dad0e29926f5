/*
 * Enumerates ArcGIS portal item kinds numbered 1 to 12; All is a plain value, not a bitwise union
 * of the rest, because the enum has no Flags attribute.
 */
using Common.Attributes;

namespace Common.Enums.EntityEnums
{
    [GenerateClientEnum]
    public enum ArcgisPortalTypeEnum
    {
        All = 1,
        WebMap = 2,
        MapService = 3,
        ImageService = 4,
        FeatureService = 5,
        WMS = 6,
        KML = 7,
        FeatureCollection = 8,
        KMLCollection = 9,
        WFS = 10,
        WMTS = 11,
        GeodataService = 12,
    }
}
