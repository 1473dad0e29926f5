/*
 * Numbers eighteen map layer kinds from 1 to 18 with explicit values, so a new kind can take 19
 * without shifting the others. Group kinds such as UserLayerGroup and ArcGisPortalGroup have their
 * own values, separate from the single-layer kinds.
 */
using Common.Attributes;

namespace Common.Enums.EntityEnums;

[GenerateClientEnumAttribute]
public enum MapLayerType
{
    BaseMap = 1,
    ArcGisPortal = 2,
    ShapefileLayer = 3,
    ObjectLayer = 4,
    ResourceManagementObjectLayer = 5,
    UserLayer = 6,
    UserLayerGroup = 7,
    ArcGisPortalGroup = 8,
    MacsLayer = 9,
    DjiLayer = 10,
    DaltarixLayer = 11,
    KmlFileLayer = 12,
    BoschLayer = 13,
    RectangleMarker = 14,
    Hydrants = 15,
    Grid = 16,
    WMS = 17,
    SmartAgentOffline = 18
}
