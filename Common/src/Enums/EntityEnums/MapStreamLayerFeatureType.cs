/*
 * Defines feature kinds 0 to 4. DjiPolygon is 0, so an unset value of this type reads as
 * DjiPolygon.
 */
using Common.Attributes;

namespace Common.Enums.EntityEnums;

[GenerateClientEnumAttribute]
public enum MapStreamLayerFeatureType
{
    DjiPolygon = 0,
    DjiLine = 1,
    DjiPoint = 2,
    Daltarix = 3,
    BoschPoint = 4
}
