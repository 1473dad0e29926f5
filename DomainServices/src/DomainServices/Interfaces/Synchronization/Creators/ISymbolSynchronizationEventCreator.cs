using DomainModel.Entitites;
using DomainServices.Contracts.Administration.Symbols;

namespace DomainServices.Interfaces.Synchronization.Creators;

public interface ISymbolSynchronizationEventCreator : ISynchronizationGlobalGenericEventCreator<Symbol, SymbolFormInputContract>
{
}
