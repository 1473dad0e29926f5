/*
 * Exposes lookup dictionaries between symbol categories, selectable symbol categories and resource
 * services; single-valued directions map to one enum value, the reverse directions to arrays, and
 * selectable categories also map to translated names.
 */
using Common.Enums;
using Common.Enums.EntityEnums;

namespace DomainServices.Interfaces.Symbols;

public interface ISelectableSymbolEnumMappingService
{
    Dictionary<SymbolCategoryEnum, SelectableSymbolCategoryEnum> SymbolCategory_To_SelectableSymbolCategory { get; }

    Dictionary<SymbolCategoryEnum, ResourceServicesEnum> SymbolCategory_To_ResourceService { get; }

    Dictionary<ResourceServicesEnum, SymbolCategoryEnum[]> ResourceServices_To_SymbolCategory { get; }

    Dictionary<SelectableSymbolCategoryEnum, SymbolCategoryEnum[]> SelectableSymbolCategory_To_SymbolCategory { get; }

    Dictionary<ResourceServicesEnum, SelectableSymbolCategoryEnum[]>
        ResourceServices_To_SelectableSymbolCategory { get; }

    Dictionary<SelectableSymbolCategoryEnum, ResourceServicesEnum[]>
        SelectableSymbolCategory_To_ResourceServices { get; }

    Dictionary<SelectableSymbolCategoryEnum, string> SelectableSymbolCategory_To_TranslatedName { get; }

    /// <summary>
    /// Indexing these dictionaries throws KeyNotFoundException for an absent key; this method
    /// returns a non-nullable resource service for a symbol category.
    /// </summary>
    ResourceServicesEnum GetResourceServiceWithFallback(SymbolCategoryEnum symbolCategory);

    SelectableSymbolCategoryEnum GetSRCategoryEnumForSelectableSymbolResourceServices(ResourceServicesEnum resourceService);
}
