/*
 * Numbers the line styles Line1 to Line3 and LineDashed as 1 to 4, with no translation keys.
 */
using Common.Attributes;

namespace Common.Enums.EntityEnums;

[GenerateClientEnumAttribute]
public enum LineTypeEnum
{
    Line1 = 1,
    Line2 = 2,
    Line3 = 3,
    LineDashed = 4
}
