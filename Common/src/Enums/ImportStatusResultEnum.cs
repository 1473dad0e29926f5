/*
 * Import result with Success 1 and Error 2, so 0 names no member.
 */
using Common.Attributes;

namespace Common.Enums;

[GenerateClientEnum]
public enum ImportStatusResultEnum
{
    Success = 1,
    Error = 2
}
