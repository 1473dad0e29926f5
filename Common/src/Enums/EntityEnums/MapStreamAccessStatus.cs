/*
 * Denied is 0, which is the default for any unset value of this type, and Allowed is 1.
 */
using Common.Attributes;

namespace Common.Enums.EntityEnums;

[GenerateClientEnumAttribute]
public enum MapStreamAccessStatus
{
    Denied = 0,
    Allowed = 1
}
