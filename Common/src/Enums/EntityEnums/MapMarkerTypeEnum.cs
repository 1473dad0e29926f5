/*
 * Names twelve map marker kinds, from Message through Department, numbered 1 to 12 with explicit
 * values and no attributes.
 */
using Common.Attributes;

namespace Common.Enums.EntityEnums;

[GenerateClientEnumAttribute]
public enum MapMarkerTypeEnum
{
    Message = 1,
    Resource = 2,
    Mission = 3,
    Sector = 4,
    Victim = 5,
    Damage = 6,
    Marker = 7,
    OrganogramArea = 8,
    Building = 9,
    LandmarkObject = 10,
    SSRPersonFound = 11,
    Department = 12
}
