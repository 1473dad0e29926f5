/*
 * Symbol search scopes numbered 1 to 3, from SymbolLibrary to InMission.
 */
using Common.Attributes;

namespace Common.Enums;

[GenerateClientEnum]
public enum SelectableSymbolSearchScopeEnum
{
    SymbolLibrary = 1,
    PreconfiguredResources,
    InMission
}
