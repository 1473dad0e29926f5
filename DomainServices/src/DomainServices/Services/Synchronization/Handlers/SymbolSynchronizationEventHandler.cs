/*
 * Connects symbols to the shared administrative-entity synchronization handler, supplying the
 * symbol service, the repository, and the Symbol create, edit and delete-many event types.
 */
using Common.Enums.EntityEnums;
using Common.Logging;
using DomainServices.Contracts.Administration.Symbols;
using DomainServices.Contracts.Common;
using DomainServices.Interfaces.Symbols;
using DomainServices.Interfaces.Synchronization;
using DomainServices.Interfaces.Synchronization.Handlers;
using DomainServices.Interfaces.Synchronization.Internal;
using DomainServices.Services.Symbols;
using DomainModel.Entitites;
using Framework.DataAccess.DataContext.Repositories;

namespace DomainServices.Services.Synchronization.Handlers;

/// <summary>
/// Has the same shape as the special equipment handler: the form contract appears twice, a
/// list-of-ids contract follows, and Symbol is the entity type.
/// </summary>
public class SymbolSynchronizationEventHandler: AdministrativeEntityBaseSynchronizationEventHandler<SymbolFormInputContract, SymbolFormInputContract, ListIdsContract, Symbol>, ISynchronizationEventHandler
{
    #region ctor
    /// <summary>
    /// Adds no behavior of its own; the base class handles the events using the category and event
    /// types passed here.
    /// </summary>
    public SymbolSynchronizationEventHandler(ISymbolService synchronizationEntityService, IRepository<Symbol> repository, ILogger logger, ISynchronizationHandlerScopeProvider synchronizationHandlerScopeProvider) : base(logger, synchronizationEntityService, repository, SynchronizationEventCategory.Symbol, SynchronizationEventType.Symbol_Create, SynchronizationEventType.Symbol_Edit, SynchronizationEventType.Symbol_DeleteMany, synchronizationHandlerScopeProvider)
    {
    }
    #endregion
}
