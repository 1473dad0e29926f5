using DomainServices.Interfaces.Synchronization.Creators;
using MiviZo.SymbolBuilder.Entities;

namespace Services.Synchronization.Handlers;

public interface ISyncSymbolDefinitionSynchronizationEventCreator : ISynchronizationGlobalGenericEventCreator<SymbolDefinition, MiviZo.SymbolBuilder.Contracts.SymbolDefinitionContract>
{
}
