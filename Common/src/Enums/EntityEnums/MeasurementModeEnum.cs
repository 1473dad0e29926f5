/*
 * Defines two measurement modes, Distance as 1 and Area as 2, with explicit values.
 */
using Common.Attributes;

namespace Common.Enums.EntityEnums;

[GenerateClientEnumAttribute]
public enum MeasurementModeEnum
{
    Distance = 1,
    Area = 2,
}
