/*
 * Sets up the symbol definition synchronization subservice by closing the generic administrative
 * subservice over the SymbolDefinition entity, its contract (used for both create and edit), and
 * an id-list contract for deletes. The empty interface gives that closed generic a single name
 * that DI can register against.
 */
namespace Services.Synchronization.Handlers;

using MiviZo.SymbolBuilder.Contracts;
using MiviZo.SymbolBuilder.Entities;

using Common.Enums.EntityEnums;

using DomainServices.Contracts.Common;
using DomainServices.Interfaces.Synchronization;
using DomainServices.Interfaces.Synchronization.Administration;
using DomainServices.Security.Sessions;
using DomainServices.Services.Synchronization.Administration;
using DomainServices.Services.Synchronization.Handlers;

using Framework.DataAccess.DataContext.Repositories;

using Interfaces.CommonServices;

/// <summary>
/// Declares no members; everything comes from the generic interface with these type arguments.
/// </summary>
public interface ISymbolDefinitionSynchronizationSubService : IAdministrativeEntitySynchronizationSubservice
    <SymbolDefinition, SymbolDefinitionContract, SymbolDefinitionContract,
        ListIdsContract>
{
}

public class SymbolDefinitionSynchronizationSubService : AdministrativeEntityBaseSynchronizationSubservice
    <SymbolDefinition, SymbolDefinitionContract, SymbolDefinitionContract,
        ListIdsContract>, ISymbolDefinitionSynchronizationSubService
{
    /// <summary>
    /// The base receives the repository before the event emitter, an order that differs from this
    /// constructor's parameter list. The category and the create, edit and delete-many event types
    /// match those given to SymbolDefinitionSynchronizationEventHandler.
    /// </summary>
    public SymbolDefinitionSynchronizationSubService(
        IUserSessionManager userSessionManager,
        ISynchronizationEventEmitterService synchronizationEventEmitterService,
        IRepository<SymbolDefinition> repository,
        IEntityPropertiesSetterService entityPropertiesSetterService)
        : base(
            userSessionManager,
            repository,
            synchronizationEventEmitterService,
            entityPropertiesSetterService,
            SynchronizationEventCategory.SymbolDefinition,
            SynchronizationEventType.SymbolDefinition_Create,
            SynchronizationEventType.SymbolDefinition_Edit,
            SynchronizationEventType.SymbolDefinition_DeleteMany)
    {
    }
}
