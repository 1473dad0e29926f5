/*
 * Numbers six map kinds from 1 to 6, Esri through DesktopMap, with explicit values.
 */
using Common.Attributes;

namespace Common.Enums.EntityEnums;

[GenerateClientEnumAttribute]
public enum MapType
{
    Esri = 1,
    Offline = 2,
    Static = 3,
    Whiteboard = 4,
    GeoPortal = 5,
    DesktopMap = 6
}
