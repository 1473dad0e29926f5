/*
 * Configures the skip-initial creator for symbols, with the symbol order, category, edit event
 * type and symbol form contract. Symbols whose SkipInitialSynchronization flag is set are left out
 * of the events. No include paths are passed.
 */
using Common.Enums.EntityEnums;
using DomainModel.Entitites;
using DomainServices.Contracts.Administration.Symbols;
using DomainServices.Interfaces.Synchronization.Creators;
using Framework.DataAccess.DataContext.Repositories;
using SynchronizationCreatorOrderEnum = DomainModel.Enums.SynchronizationCreatorOrderEnum;

namespace DomainServices.Services.Synchronization.Creators;

class SymbolSynchronizationEventCreator : SkipInitialSynchronizationEntityGenericSynchronizationEventCreator<Symbol, SymbolFormInputContract>, ISymbolSynchronizationEventCreator
{
    public SymbolSynchronizationEventCreator(IRepository<Symbol> repository)
        : base(repository, SynchronizationCreatorOrderEnum.Administration_Symbol, SynchronizationEventCategory.Symbol, SynchronizationEventType.Symbol_Edit)
    { }
}
