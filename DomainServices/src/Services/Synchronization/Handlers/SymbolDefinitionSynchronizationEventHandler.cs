/*
 * Provides dependency-injection wiring for symbol definition synchronization and the handler for
 * its events. One extension method registers the sync service, the subservice and a global event
 * creator as scoped services. The other adds the handler to a keyed handler factory under the
 * SymbolDefinition category. The handler itself inherits all its behaviour from the administrative
 * base handler.
 */
using Services.Synchronization.Handlers;
namespace Services.Synchronization.Handlers;

using MiviZo.SymbolBuilder.Contracts;
using MiviZo.SymbolBuilder.Entities;

using Common.Enums.EntityEnums;
using Common.Extensions;
using Common.Logging;

using DomainServices.Contracts.Common;
using DomainServices.Interfaces.Synchronization.Creators;
using DomainServices.Interfaces.Synchronization.Handlers;
using DomainServices.Services.Synchronization.Administration;
using DomainServices.Services.Synchronization.Handlers;

using Framework.DataAccess.DataContext.Repositories;

using Interfaces.CommonServices;

using Microsoft.Extensions.DependencyInjection;

#region SymbolDefinitionSyncServiceConfiguration

public static class SymbolDefinitionSyncServiceConfiguration
{

    /// <summary>
    /// Scoped registration gives one instance of each service per DI scope; the event creator is
    /// registered under the shared ISynchronizationGlobalEventCreator interface rather than its own
    /// type.
    /// </summary>
    public static void ConfigureSyncSymbolDefinitionService(this IServiceCollection services)
    {
        services.AddScoped<ISyncSymbolDefinitionService, SyncSymbolDefinitionService>();
        services.AddScoped<ISymbolDefinitionSynchronizationSubService, SymbolDefinitionSynchronizationSubService>();
        services.AddScoped<ISynchronizationGlobalEventCreator, SyncSymbolDefinitionSynchronizationEventCreator>();
    }

    /// <summary>
    /// Returns the builder so that registrations can be chained; the factory key is the same
    /// SymbolDefinition category that the handler passes to its base constructor.
    /// </summary>
    public static KeyedFactoryBuilder<ISynchronizationEventHandler, SynchronizationEventCategory>
        AddSymbolDefinitionSynchronizationEventHandlers(
            this KeyedFactoryBuilder<ISynchronizationEventHandler, SynchronizationEventCategory>
                builder) => builder.WithConcrete<SymbolDefinitionSynchronizationEventHandler>(
            SynchronizationEventCategory.SymbolDefinition);
}

#endregion

public class SymbolDefinitionSynchronizationEventHandler : AdministrativeEntityBaseSynchronizationEventHandler
    <SymbolDefinitionContract, SymbolDefinitionContract, ListIdsContract, SymbolDefinition>
{
    /// <summary>
    /// Create and edit events both carry SymbolDefinitionContract and deletes carry an id list; the
    /// category and three event types given to the base are the same ones the subservice in the
    /// next file uses.
    /// </summary>
    public SymbolDefinitionSynchronizationEventHandler(
        ISyncSymbolDefinitionService synchronizationEntityService,
        IRepository<SymbolDefinition> repository,
        ILogger logger,
        DomainServices.Interfaces.Synchronization.Handlers.ISynchronizationHandlerScopeProvider synchronizationHandlerScopeProvider)
        : base(
            logger,
            synchronizationEntityService,
            repository,
            SynchronizationEventCategory.SymbolDefinition,
            SynchronizationEventType.SymbolDefinition_Create,
            SynchronizationEventType.SymbolDefinition_Edit,
            SynchronizationEventType.SymbolDefinition_DeleteMany,
            synchronizationHandlerScopeProvider)
    {
    }
}
