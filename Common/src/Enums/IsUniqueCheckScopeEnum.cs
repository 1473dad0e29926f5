/*
 * Uniqueness-check scopes with implicit values, so All is 0 and is the default.
 */
using Common.Attributes;

namespace Common.Enums;

[GenerateClientEnum]
public enum IsUniqueCheckScopeEnum
{
    All,
    OnlyDeleted,
    OnlyActive
}
