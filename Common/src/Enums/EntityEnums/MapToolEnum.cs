/*
 * Numbers thirteen map tools from Select to Video as 1 to 13, with explicit values and no
 * translation keys.
 */
using Common.Attributes;

namespace Common.Enums.EntityEnums;

[GenerateClientEnumAttribute]
public enum MapToolEnum
{
    Select = 1,
    Line = 2,
    Highlight = 3,
    Drawing = 4,
    Arrow = 5,
    Dispersion = 6,
    Text = 7,
    Symbol = 8,
    Group = 9,
    Marker = 10,
    Image = 11,
    Link = 12,
    Video = 13,
}
