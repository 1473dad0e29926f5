/*
 * Manages symbol definitions and the linked Symbol rows that hold their images, and shares both
 * through synchronization events. Reads map definitions to contracts and set IsInUse from
 * reference checks on the symbol repository: one check per item in GetSymbolDefinitions, one batch
 * check in GetList. Saves store the definition first and the image afterwards, because a newly
 * created Symbol's Id has to be written back onto the definition. Add, edit, delete and restore
 * each end by publishing an event through syncService. Forms and previews come from the builder
 * that symbolBuilderProvider supplies.
 */
using AutoMapper;
using AutoMapper.QueryableExtensions;
using Common.Enums.EntityEnums;
using Common.Interfaces;
using MiviZo.SymbolBuilder.Common.Exceptions;
using MiviZo.SymbolBuilder.Contracts;
using MiviZo.SymbolBuilder.Entities;
using Framework.DataAccess.DataContext.Repositories;
using DomainModel.Entitites;
using DomainServices;
using DomainServices.Common.Symbols;
using DomainServices.Contracts.Common;
using DomainServices.Interfaces.Synchronization.Administration;
using Enums;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;
using Services.Synchronization.Handlers;

namespace MiviZo.SymbolBuilder.Services;

internal class SymbolBuilderService(
    IRepository<SymbolDefinition> symbolDefinitionRepository,
    IRepository<Symbol> symbolRepository,
    ISymbolBuilderProvider symbolBuilderProvider,
    IDateTimeProvider dateTime,
    ISymbolDefinitionSynchronizationSubService syncService,
        ISymbolSynchronizationSubservice syncServiceSymbol,
    IMapper mapper,
    ILogger<SymbolBuilderService> logger
    ) : ISymbolBuilderService
{
/// <summary>
/// With both flags false, only custom definitions (no EPredefinedSymbol) that are not deleted are
/// returned, and each one costs a separate usage query.
/// </summary>
public async Task<List<SymbolDefinitionContract>> GetSymbolDefinitions(bool includePredefined = false, bool includeDeleted = false)
{
    try
    {
        // When a flag is true, its condition short-circuits and that filter lets every row
        // through.
        var entities = await symbolDefinitionRepository.GetAll()
            .Where(x => includePredefined || x.EPredefinedSymbol == null)
            .Where(x => includeDeleted || x.DeleteDate == null)
            .ToListAsync()
            ?? throw new Exception();

        var resList = mapper.Map<List<SymbolDefinitionContract>>(entities);
        foreach (var res in resList)
        {
            // A missing SymbolId becomes Guid.Empty and is still passed to the reference check.
            res.IsInUse = await symbolRepository.IsEntityReferencedAsync(res.SymbolId.GetValueOrDefault(), typeof(SymbolDefinition));
        }

        return resList;
    }
    catch (Exception e)
    {
        // Any failure, including one from mapping or the usage checks, is rethrown with this
        // message and the cause as the inner exception.
        throw new Exception("Error getting symbol definitions", e);
    }
}

public async Task<SymbolListContract> GetList(GetSymbolListSearchContract contract)
{
    bool isInUse = false;
    try
    {
        var query = symbolDefinitionRepository.GetAll().AsNoTracking();

        if (!contract.IncludeDeleted)
            query = query.Where(s => s.DeleteDate == null);

        // SearchText must not be null, and an empty string skips the name filter.
        if (contract.SearchText.Length > 0)
            query = query.Where(s => s.Name.Contains(contract.SearchText));

        // The count is taken before ordering and paging, so it covers every match: 45 matches with
        // Take 20 give 20 items and a TotalCount of 45.
        var count = await query.CountAsync();

        if (!string.IsNullOrWhiteSpace(contract.OrderBy))
        {
            // Every direction other than Descending sorts ascending.
            var orderAscending = contract.OrderDirection != PagedOrderDirection.Descending;

            // Keys are compared in lower case, so "Name" and "NAME" both sort by name; an unknown
            // key leaves the query unordered.
            query = contract.OrderBy.ToLowerInvariant() switch
            {
                "name" => orderAscending ? query.OrderBy(s => s.Name) : query.OrderByDescending(s => s.Name),
                "symbolcategory" => orderAscending ? query.OrderBy(s => s.ECategory) : query.OrderByDescending(s => s.ECategory),
                _ => query,
            };
        }

        // Paging runs after sorting, so Skip and Take select from the ordered sequence.
        var pageQuery = query.Skip(contract.Skip).Take(contract.Take);

        var symbols = await pageQuery
            .ProjectTo<SymbolDefinitionContract>(mapper.ConfigurationProvider)
            .ToListAsync();

        // Build lookup dictionary for symbol usage checks (batch query instead of N+1)
        var symbolUsageMap = await this.BuildSymbolUsageMap(symbols);

        foreach (var symbol in symbols)
        {
            // A symbol whose id is missing, empty or not in the map is reported as not in use.
            if (symbol.SymbolId.HasValue && symbol.SymbolId != Guid.Empty &&
                symbolUsageMap.TryGetValue(symbol.SymbolId.Value, out isInUse))
            {
                symbol.IsInUse = isInUse;
            }
            else
            {
                symbol.IsInUse = false;
            }
        }

        return new() { Items = symbols, TotalCount = count };
    }
        catch (Exception e)
        {
            throw new Exception("Error getting symbol list", e);
        }
    }

    /// <summary>
    /// Takes the update path only when a non-empty Id matches a stored row; every other input is
    /// added as new. With allowUpdate false, a match returns null before anything is written.
    /// </summary>
    public async Task<SymbolDefinitionContract?> AddUpdateSymbolDefinition(SymbolDefinitionContract symbol, bool allowUpdate = true)
    {
        SymbolDefinition entity = null!;
        bool isUpdate = false;

        if (symbol.Id != null && symbol.Id != Guid.Empty)
        {
            // The query is tracked, so mapping onto the loaded entity and calling UpdateAsync
            // persist the changes.
            entity = await symbolDefinitionRepository.GetAll().FirstOrDefaultAsync(n => n.Id == symbol.Id);
            isUpdate = entity != null;
        }

        entity ??= new();

        // Mapping onto the existing instance keeps fields that the contract does not map.
        entity = mapper.Map(symbol, entity);

        if (isUpdate && entity.Id != Guid.Empty)
        {
            if (!allowUpdate)
            {
                return null;
            }

            await symbolDefinitionRepository.UpdateAsync(entity);
        }
        else
        {
            await symbolDefinitionRepository.AddAsync(entity);
        }


        // The image is saved after the definition so that UpdateSymbolItem can set SymbolId on the
        // stored entity and update it again.
        if (symbol.SymbolPreview != null)
        {
            await this.UpdateSymbolItem(entity, symbol.SymbolPreview);
        }

        var result = mapper.Map<SymbolDefinitionContract>(entity);
        // The result carries the caller's preview string and not a value read back from the
        // entity.
        result.SymbolPreview = symbol.SymbolPreview;

        // Event publishing only if fully successful
        if (isUpdate)
            await syncService.PublishCustomUpdateEvent(
                result,
                SynchronizationEventType.SymbolDefinition_Edit,
                entity.DateModified,
                entity.Id);
        else
            await syncService.PublishAddEvent(result, entity.Id, entity.DateCreated);

        // Edit events carry DateModified and add events carry DateCreated, and both are published
        // only after the writes above have finished.
        return result;
    }

    /// <summary>
    /// Takes the text after the first comma, so "prefix,payload" yields "payload". Input with no
    /// comma throws IndexOutOfRangeException, and a payload that is not base64 throws
    /// FormatException.
    /// </summary>
    public async Task UpdateSymbolItem(SymbolDefinition entity, string base64Image)
    {
        var base64 = base64Image.Split(",")[1];
        var image = Convert.FromBase64String(base64);

        Symbol symbol = null!;
        if (entity.SymbolId is Guid symbolId && symbolId != Guid.Empty)
        {
            symbol = await symbolRepository.GetFirstOrDefaultAsync(n => n.Id == symbolId);
        }

        bool isUpdate = symbol != null;

        symbol ??= new();

        // A definition that points at a SymbolId with no stored row gets a new Symbol under that
        // same id, which keeps the link valid.
        if (!isUpdate && entity.SymbolId is Guid nSymbolId && nSymbolId != Guid.Empty)
            symbol.Id = nSymbolId;

        symbol.SymbolName = entity.Name;
        // A null category falls back to CUSTOM.
        symbol.SymbolCategoryEnum = entity.ECategory!.GetValueOrDefault(SymbolCategoryEnum.CUSTOM);
        symbol.PredefinedSymbol = entity.EPredefinedSymbol;
        // These three flags are reset to false on every save, for new and existing symbols alike.
        symbol.IsResourceBaseSymbol = false;
        symbol.IsMissionSymbol = false;
        symbol.HasLabel = false;
        symbol.Image = image;

        if (isUpdate)
        {
            await symbolRepository.UpdateAsync(symbol);
        }
        else
        {
            await symbolRepository.AddAsync(symbol);
            // The definition is pointed at the Id the symbol holds after AddAsync and then
            // updated, so the two rows stay linked.
            entity.SymbolId = symbol.Id;
            await symbolDefinitionRepository.UpdateAsync(entity);
        }
    }

    /// <summary>
    /// Predefined symbols are excluded, but deleted definitions are included because no DeleteDate
    /// filter is applied.
    /// </summary>
    public Task<List<SymbolDefinitionContract>> GetEntitesToExport()
    {
        return symbolDefinitionRepository
            .GetMany(x => x.EPredefinedSymbol == null)
            .ProjectTo<SymbolDefinitionContract>(mapper.ConfigurationProvider).ToListAsync();
    }

    public Task<List<SymbolDefinitionContract>> GetEntitesToExport(List<Guid> exportEntityIds)
    {
        // Ids with no matching row are left out, and predefined or deleted definitions are
        // included.
        return symbolDefinitionRepository.GetAll().Where(n => exportEntityIds.Contains(n.Id))
            .ProjectTo<SymbolDefinitionContract>(mapper.ConfigurationProvider).ToListAsync();
    }

    public async Task<bool> ImportEntity(SymbolDefinitionContract contract, bool overwrite = false)
    {
        var res = await AddUpdateSymbolDefinition(contract, overwrite);

        // Returns false when overwrite is false and the definition already exists, because
        // AddUpdateSymbolDefinition then returns null.
        return res != null && res.Id.HasValue;
    }

    /// <summary>
    /// Each id is deleted on its own and publishes its own event; the result is true whatever the
    /// individual outcomes.
    /// </summary>
    public async Task<bool> DeleteSymbolDefinitions(List<Guid> contractIds)
    {
        foreach (var id in contractIds)
        {
            await DeleteSymbolDefinition(id);
        }

        return true;
    }

    /// <summary>
    /// Returns false when the id is not found. A referenced definition is soft-deleted through
    /// DeleteDate; otherwise the definition and its Symbol are removed outright.
    /// </summary>
    public async Task<bool> DeleteSymbolDefinition(Guid id)
    {
        var set = symbolDefinitionRepository.GetAll();
        var symbol = await set.FirstOrDefaultAsync(n => n.Id == id);

        if (symbol == null)
        {
            return false;
        }

        bool isDeleted = false;
        // A definition with no linked symbol cannot be referenced, so it is deleted permanently.
        if (symbol.SymbolId is Guid symbolId && symbolId != Guid.Empty)
        {
            bool isReferenced = await symbolRepository.IsEntityReferencedAsync(symbolId, typeof(SymbolDefinition));

            // We will delete the entity if it isn't referenced by any other entity
            if (isReferenced)
            {
                // The soft delete happens only when the linked Symbol row exists, and
                // ExecuteUpdateAsync writes straight to the database without the change tracker.
                var entity = await symbolRepository.GetAll()!.FirstOrDefaultAsync(n => n.Id == symbolId);
                if (entity != null)
                {
                    await set.Where(n => n.Id == id)
                    .ExecuteUpdateAsync(x => x.SetProperty(p => p.DeleteDate, p => DateTime.UtcNow));
                }
            }
            else
            {
                // The Symbol row is deleted first, then the definition; both run directly in the
                // database.
                await symbolRepository.GetAll()!.Where(n => n.Id == symbolId).ExecuteDeleteAsync();
                await set.Where(n => n.Id == id).ExecuteDeleteAsync();

                isDeleted = true;
            }

            await symbolRepository.SaveChangesAsync();
        }
        else
        {
            await set.Where(n => n.Id == id).ExecuteDeleteAsync();
            isDeleted = true;
        }

            // A delete event is published for soft and hard deletes alike; only the not-found case
            // skips it.
            await syncService.PublishDeleteEvent(new ListIdsContract { Ids = [id] }, dateTime.GetUtcNow(), null);

        await symbolDefinitionRepository.SaveChangesAsync();

        // True only for a permanent delete; a soft delete returns false.
        return isDeleted;
    }

    /// <summary>
    /// Ids that match no row are skipped, so the returned list can be shorter than the input.
    /// </summary>
    public async Task<List<Guid>> RestoreSymbolDefinition(Guid[] ids)
    {
        var res = new List<Guid>();
        // Restoring clears DeleteDate on the found definitions and republishes add events for
        // them; the returned list holds their ids.
        var entities = await symbolDefinitionRepository.GetAll().Where(n => ids.Contains(n.Id))
            .ToListAsync() ?? throw new Exception();

        foreach (var entity in entities)
        {
            entity.DeleteDate = null;
            await symbolDefinitionRepository.UpdateAsync(entity);
            res.Add(entity.Id);
        }

        var resList = mapper.Map<List<SymbolDefinitionContract>>(entities);
        foreach (var selectedSymbol in resList)
        {
            // The creation date comes from the entity with the same id, so the add event matches
            // the stored row.
            await syncService.PublishAddEvent(selectedSymbol, selectedSymbol.Id.GetValueOrDefault(), entities.First(e => e.Id == selectedSymbol.Id).DateCreated);
        }

        return res;
    }

    public async Task<SymbolDefinitionContract?> GetSymbolDefinition(Guid id)
    {
        // The read is untracked because nothing is saved here.
        var entity = await symbolDefinitionRepository
            .GetAll().AsNoTracking()
            .FirstOrDefaultAsync(n => n.Id == id);

        var result = entity == null ? null : mapper.Map<SymbolDefinitionContract>(entity);
        // Without a valid SymbolId, IsInUse keeps whatever value mapping gave it.
        if (result == null || entity?.SymbolId is not Guid symbolId || symbolId == Guid.Empty)
            return result;

        bool isReferenced = await symbolRepository.IsEntityReferencedAsync(symbolId, typeof(SymbolDefinition));
        result.IsInUse = isReferenced;

        return result;
    }


    public async Task<SymbolDefinitionForm> GetSymbolForm(ESymbolType symbolType)
    {
        var sb = await symbolBuilderProvider.GetSymbolBuilder();

        var def = sb.GetSymbolDefinitionForm(symbolType);
        // A missing header definition means no interpreter is loaded for this symbol type, and
        // that is raised as an exception.
        if (def.headerDefinition == null)
            throw SymbolInterpreterNotLoaded.NoInterpreter(symbolType);

        var headerDefinition = def.headerDefinition;
        return new SymbolDefinitionForm
        {
            Name = headerDefinition.Name,
            Fields = headerDefinition.ToFormFields(),
            SymbolType = symbolType,
            Recommendations = def.groupValues
        };
    }

    /// <summary>
    /// Builds a preview without saving: the contract is mapped to an unsaved entity, evaluated for
    /// a feature key, and rendered. A null key, or any exception (which is logged as a warning),
    /// returns null.
    /// </summary>
    public async Task<SymbolDefinitionContract?> GetSymbolPreview(SymbolDefinitionContract contract)
    {
        try
        {
            var symbol = mapper.Map<SymbolDefinition>(contract);
            var sb = await symbolBuilderProvider.GetSymbolBuilder();

            var featureKey = await sb.EvaluateSymbol(symbol);
            if (featureKey == null)
                return null;

            var symbolPreview = await sb.EvaluateSymbolPreview(symbol, featureKey);
            // Mapping the contract to its own type creates a new instance, so the caller's object
            // is not changed.
            contract = mapper.Map<SymbolDefinitionContract>(contract);
            contract.FeatureKey = featureKey;
            contract.SymbolPreview = symbolPreview;

            return contract;
        }
        catch (Exception ex)
        {
            logger.LogWarning(ex, "SymbolBuilder: GetSymbolPreview failed");
            return null;
        }
    }

    /// <summary>
    /// Builds a dictionary mapping symbol IDs to their usage status using a single database query.
    /// </summary>
    private async Task<Dictionary<Guid, bool>> BuildSymbolUsageMap(IEnumerable<SymbolDefinitionContract> symbols)
    {
        // Ids are deduplicated, so definitions that share a Symbol are checked once.
        var symbolIds = symbols
            .Where(s => s.SymbolId.HasValue && s.SymbolId != Guid.Empty)
            .Select(s => s.SymbolId!.Value)
            .Distinct()
            .ToList();

        if (symbolIds.Count == 0)
        {
            // An empty id list returns an empty map without querying.
            return [];
        }

        var usageMap = await symbolRepository.AreEntitiesReferencedAsync(symbolIds, typeof(SymbolDefinition));

        foreach (var symbolId in symbolIds)
        {
            // TryAdd keeps the flags the repository returned and fills in false for any id it left
            // out.
            usageMap.TryAdd(symbolId, false);
        }

        return usageMap;
    }
}
