/*
 * Declares symbol administration over SymbolFormInputContract. It inherits add, edit, import,
 * export, uniqueness and synchronized bulk-delete operations, and adds image rendering, category
 * and search queries, existence checks and bulk insertion. Images come back as raw byte arrays,
 * rendered for either a symbol id or a predefined symbol code, with a label argument in both
 * cases.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Common.Enums.EntityEnums;
using DomainModel.Entitites;
using DomainModel.Enums;
using DomainServices.Contracts.Administration.Symbols;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Map.Symbol;
using DomainServices.Contracts.Synchronization.Common;
using DomainServices.Interfaces.Administration.Common;
using DomainServices.Interfaces.Synchronization.Administration;
using SymbolContract = DomainServices.Contracts.Map.Symbol.SymbolContract;

namespace DomainServices.Interfaces.Symbols;

/// <summary>
/// The synchronized base takes ListIdsContract as its delete contract, so DeleteMany receives a
/// ListIdsContract.
/// </summary>
public interface ISymbolService : ISynchronizedAdministrativeEntityService<
        SymbolFormInputContract,
        SymbolFormInputContract,
        ListIdsContract>,
    IAddableEntityService<SymbolFormInputContract>,
    IEditableEntityService<SymbolFormInputContract>,
    IImportableEntityService<SymbolFormInputContract>,
    IUniqueEntityService,
    IExportableEntityService<SymbolFormInputContract>
{
    Task<byte[]> GetImageById(
        Guid id,
        string label
    );

    Task<byte[]> GetImageAsyncByCode(
        PredefinedSymbolEnum predefinedSymbolEnum,
        string label
    );

    GetCategoryContract GetCategory();

    Task<Guid?> GetDefaultForImport();

    Task<GetSymbolsContract> GetSymbols(
        GetSymbolsSearchContract getSymbolsSearchContract
    );

    /// <summary>
    /// By default symbolRendererFilter is null and showOnlyResourceServicesSymbols is false, for
    /// callers that do not narrow by renderer or by resource service symbols.
    /// </summary>
    Task<GetSymbolsContract> GetSymbolsForManyCategories(
        string name,
        IEnumerable<SymbolCategoryEnum> categories,
        IEnumerable<SymbolRendererEnum> symbolRendererFilter = null,
        bool showOnlyResourceServicesSymbols = false
    );

    Task<GetSymbolsContract> GetSymbols();

    /// <summary>
    /// DoesSymbolExist is awaited, while Any below offers an id check without awaiting.
    /// </summary>
    Task<bool> DoesSymbolExist(
        Guid symbolId
    );

    bool Any(Guid id);

    Task<List<LandmarkSymbolContract>> GetLandmarkTypesSymbols();

    Task<SymbolContract> GetPredefinedSymbol(
        PredefinedSymbolEnum predefinedSymbolEnum
    );

    /// <summary>
    /// Returns the created ids as a list; syncedEntityParams defaults to null when the caller
    /// passes no synchronized-entity creation data.
    /// </summary>
    Task<List<Guid>> AddRange(
        List<SymbolFormInputContract> addContracts,
        SynchronizedEntityCreationParams syncedEntityParams = null
    );

    /// <summary>
    /// The nullable result allows for a name with no matching symbol.
    /// </summary>
    Task<Guid?> GetIdByNameAsync(
        string name
    );
}
