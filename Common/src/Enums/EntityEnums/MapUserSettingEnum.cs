/*
 * Numbers twelve per-user map options from 1 to 12, Clustering through LinkedObjects, with
 * explicit values and no translation keys.
 */
using Common.Attributes;

namespace Common.Enums.EntityEnums;

[GenerateClientEnumAttribute]
public enum MapUserSettingEnum
{
    Clustering = 1,
    Hydrants = 2,
    FMSStatus = 3,
    ObjectLabels = 4,
    TacticalFormations = 5,
    SymbolsSize = 6,
    ObjectsVsMapVisibility = 7,
    SymbolsPresentation = 8,
    UnitsStatus = 9,
    Bookmarks = 10,
    GridLayer = 11,
    LinkedObjects = 12
}
