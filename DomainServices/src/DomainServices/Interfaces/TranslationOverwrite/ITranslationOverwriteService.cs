/*
 * Translation overwrites: synchronous reads of the whole overwrite dictionary, a single label, the
 * time format and all keys, beside asynchronous add or update, listing, bulk delete and lookup by
 * id.
 */
using DomainServices.Contracts.Common;
using DomainServices.Contracts.TranslationOverwrite;

namespace DomainServices.Interfaces.TranslationOverwrite;

public interface ITranslationOverwriteService
{
    Dictionary<string, string> GetTranslationOverwriteDictionary();
    /// <summary>
    /// Returns null when no overwrite is available, so callers must fall back to their own text.
    /// </summary>
    string? GetTranslation(string label);
    /// <summary>
    /// Nullable in the same way as GetTranslation, so a missing time format must be handled by the
    /// caller.
    /// </summary>
    string? GetTimeFormatOverwrite();
    Task<AddOperationResultContract> AddUpdate(TranslationOverwriteContract contract);
    Task<List<AddOperationResultContract>> AddUpdateMany(List<TranslationOverwriteContract> contracts);
    Task<List<TranslationOverwriteContract>> GetAll();
    public List<string> GetAllTranslationKeys();
    Task<OperationResultContract> DeleteMany(ListIdsContract contract, DateTime? dateDeleted = null);
    Task<TranslationOverwriteContract> Get(Guid id);
}
