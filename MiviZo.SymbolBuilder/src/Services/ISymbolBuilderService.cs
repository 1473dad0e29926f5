/*
 * Service contract for managing symbol definitions: listing and paging, add or update, single and
 * bulk delete, restore, forms, previews, export and import. Callers pass contracts, except for
 * UpdateSymbolItem, which takes the entity and a base64 image string. Optional flags default to
 * excluding predefined and deleted entries, allowing updates, and importing without overwrite.
 */
using MiviZo.SymbolBuilder.Contracts;
using DomainServices.Common.Symbols;
using MiviZo.SymbolBuilder.Entities;

namespace MiviZo.SymbolBuilder.Services;

public interface ISymbolBuilderService
{
    Task<List<SymbolDefinitionContract>> GetSymbolDefinitions(bool includePredefined = false, bool includeDeleted = false);

    Task<SymbolListContract> GetList(GetSymbolListSearchContract contract);

    Task<SymbolDefinitionContract> AddUpdateSymbolDefinition(SymbolDefinitionContract symbol, bool allowUpdate = true);

    Task<bool> DeleteSymbolDefinition(Guid id);

    Task<SymbolDefinitionContract> GetSymbolDefinition(Guid id);

    Task<SymbolDefinitionForm> GetSymbolForm(ESymbolType symbolType);

    Task<SymbolDefinitionContract> GetSymbolPreview(SymbolDefinitionContract contract);

    Task UpdateSymbolItem(SymbolDefinition entity, string base64Image);

    Task<List<SymbolDefinitionContract>> GetEntitesToExport();

    Task<List<SymbolDefinitionContract>> GetEntitesToExport(List<Guid> exportEntityIds);

    Task<bool> ImportEntity(SymbolDefinitionContract contract, bool overwrite = false);

    Task<bool> DeleteSymbolDefinitions(List<Guid> contractIds);

    Task<List<Guid>> RestoreSymbolDefinition(Guid[] ids);
}
