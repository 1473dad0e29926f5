/*
 * Declares the lookups for symbols a user can pick from. Categories and symbols are filtered by a
 * purpose value and a search scope, and GetSymbols can be narrowed further by optional mission and
 * map ids. It also gives default symbol ids, per resource service value or for damage; the
 * nullable results leave room for no match.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Common.Enums;
using Common.Enums.EntityEnums;
using DomainModel.Entitites;
using DomainServices.Contracts.Map.Symbol;

namespace DomainServices.Interfaces.Symbols;

public interface ISelectableSymbolService
{
    Task<GetGetSelectableSymbolCategoriesContract> GetCategories(
        SelectableSymbolPurposeEnum purpose,
        SelectableSymbolSearchScopeEnum searchScope,
        ResourceServicesEnum? resourceServicesEnum
    );

    /// <summary>
    /// The awaited overload looks up a category from a symbol id and may yield null. The
    /// synchronous overload below maps a ResourceServicesEnum value and has a non-nullable result.
    /// </summary>
    Task<SelectableSymbolCategoryEnum?> GetCategoryEnumValue(
        Guid symbolId
    );

    SelectableSymbolCategoryEnum GetCategoryEnumValue(
        ResourceServicesEnum resourceServicesEnum
    );

    Task<GetSelectableSymbolsContract> GetSymbols(
        SelectableSymbolPurposeEnum purpose,
        IEnumerable<SelectableSymbolCategoryEnum> selectableCategories,
        SelectableSymbolSearchScopeEnum searchScope,
        Guid? missionId = null,
        Guid? mapId = null
    );

    Task<List<SelectableDefaultResourceSymbolContract>> GetDefaultResourceSymbols(
        bool includeImage
    );

    /// <summary>
    /// Keyed by ResourceServicesEnum, so each enum value maps to at most one default symbol
    /// contract; includeImage has the same role as in the list variant.
    /// </summary>
    Task<Dictionary<ResourceServicesEnum, SelectableDefaultResourceSymbolContract>>
        GetDefaultResourceSymbolsDict(
            bool includeImage
        );

    Task<Guid?> GetDefaultResourceSymbolId(
        ResourceServicesEnum resourceServicesEnum
    );
    
    Task<Guid?> GetDefaultDamageSymbolId();
}
