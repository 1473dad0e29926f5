/*
 * Only Map is numbered explicitly, so MapLayer is 2 and the rest count on up to MapOrganogramArea
 * at 7.
 */
using Common.Attributes;

namespace Common.Enums.EntityEnums;

[GenerateClientEnumAttribute]
public enum MapEventCategory
{
    Map = 1,
    MapLayer, 
    MapElement,
    MapLinkedMap,
    MapResource,
    MapVictim,
    MapOrganogramArea
}
