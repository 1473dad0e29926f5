/*
 * Numbers nine map colour categories from 1 to 9, with no translation keys or images attached.
 */
using Common.Attributes;

namespace Common.Enums.EntityEnums;

[GenerateClientEnumAttribute]
public enum MapColorsEnum
{
    Black = 1,
    Fire = 2,
    Water = 3,
    Condemned = 4,
    Lines = 5,
    Drought = 6,
    Other = 7,
    Blackout = 8,
    Medical = 9,
}
