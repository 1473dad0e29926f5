/*
 * Serves symbols from the repository as REST contracts. Both Get overloads go through
 * GetSymbolsForRestApi. It builds one query over the repository, optionally narrows it to a single
 * Id, and projects each entity into a SymbolRestApiContract, turning the stored image bytes into a
 * Base64 string.
 */
using MiviZo.RestApi.Contracts.Symbol;
using MiviZo.RestApi.Interfaces;
using DomainModel.Entitites;
using DomainServices.Contracts.Common;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.EntityFrameworkCore;
using static System.Convert;

namespace MiviZo.RestApi.Services;

public class SymbolRestApiService : ISymbolRestApiService
{
    private readonly IRepository<Symbol> symbolRepository;

    public SymbolRestApiService(IRepository<Symbol> symbolRepository)
    {
        this.symbolRepository = symbolRepository;
    }

    public Task<AddOperationResultContract> Add(SymbolRestApiContract contract)
    {
        return Task.FromResult(new AddOperationResultContract(Guid.Empty, false, "Not Implemented"));
    }

    public async Task<List<SymbolRestApiContract>> Get()
    {
        return await GetSymbolsForRestApi();
    }

    public async Task<SymbolRestApiContract> Get(Guid id)
    {
        // Returns the first symbol that matches, or null (the default) when no symbol has that id,
        // instead of throwing.
        return (await GetSymbolsForRestApi(id)).FirstOrDefault();
    }

    public Task<SymbolRestApiContract> GetByExternalId(string externalId)
    {
        throw new NotSupportedException();
    }

    public Task<bool> IsExternalIdUnique(string externalId)
    {
        throw new NotSupportedException();
    }

    public Task<OperationResultContract> Update(Guid id, SymbolRestApiContract contract)
    {
        return Task.FromResult(new OperationResultContract(false, "Not Implemented"));
    }

    /// <summary>
    /// Gets data for rest api
    /// </summary>
    /// <param name="id">Not null if only one symbol is requested</param>
    private async Task<List<SymbolRestApiContract>> GetSymbolsForRestApi(Guid? id = null)
    {
        // The query is only composed here. The Where and Select are added to it, and it runs once,
        // at ToListAsync.
        var symbols = symbolRepository.GetAll();

        // A null id skips the filter, so the parameterless Get returns every symbol.
        if (id != null)
        {
            symbols = symbols.Where(m => m.Id == id);
        }

        // Some fields are renamed on the way out: PredefinedSymbol becomes
        // PredefinedSymbolCodeEnum, HasLabel becomes IsLabelAllowed and SymbolRenderer becomes
        // SymbolRendererEnum.
        var finalData = await symbols.Select(o => new SymbolRestApiContract
        {
            Id = o.Id,
            SymbolName = o.SymbolName,
            DateModified = o.DateModified,
            SymbolCategoryEnum = o.SymbolCategoryEnum,
            ImageBase64 = ToBase64String(o.Image),
            IsResourceBaseSymbol = o.IsResourceBaseSymbol,
            PredefinedSymbolCodeEnum = o.PredefinedSymbol,
            IsLabelAllowed = o.HasLabel,
            SymbolRendererEnum = o.SymbolRenderer
        }).ToListAsync();

        return finalData;
    }
}
