/*
 * Purposes for symbol selection, numbered from ForResourceSymbol = 1 through HeatMap = 10.
 */
using Common.Attributes;

namespace Common.Enums;

[GenerateClientEnum]
public enum SelectableSymbolPurposeEnum
{
    ForResourceSymbol = 1,
    ForMissionResourceGroupSymbol,
    ForOrganogramSymbol,
    ForLandmarkObjectTypeSymbol,
    ForLandmarkObjectSymbol,
    ForDamageSymbol,
    ForMapSymbol,
    Incident,
    ResourceFinder,
    HeatMap
}
