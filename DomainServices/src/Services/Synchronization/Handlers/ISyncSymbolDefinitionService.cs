using DomainServices.Contracts.Common;
using DomainServices.Interfaces.Synchronization.Administration;

namespace Services.Synchronization.Handlers;

/// <summary>
/// Replicated adds, edits and deletes of symbol definitions.
/// </summary>
public interface ISyncSymbolDefinitionService : ISynchronizedAdministrativeEntityService<
    MiviZo.SymbolBuilder.Contracts.SymbolDefinitionContract,
    MiviZo.SymbolBuilder.Contracts.SymbolDefinitionContract,
    ListIdsContract>
{
}
