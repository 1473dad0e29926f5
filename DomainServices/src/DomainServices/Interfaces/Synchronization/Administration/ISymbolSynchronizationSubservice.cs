using DomainModel.Entitites;
using DomainServices.Contracts.Administration.Symbols;

namespace DomainServices.Interfaces.Synchronization.Administration;

public interface ISymbolSynchronizationSubservice : IAdministrativeEntitySynchronizationSubservice<Symbol, SymbolFormInputContract, SymbolFormInputContract, DomainServices.Contracts.Common.ListIdsContract>
{
}
