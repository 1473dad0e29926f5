/*
 * Binds the generic administrative synchronization event creator to symbol definitions and their
 * contract, using the Administration_Symbol order, the SymbolDefinition category and the edit
 * event type, and exposes it through its own creator interface.
 */
using MiviZo.SymbolBuilder.Entities;
using DomainModel.Enums;
using DomainServices.Services.Synchronization.Creators;
using Framework.DataAccess.DataContext.Repositories;

namespace Services.Synchronization.Handlers;

internal class SyncSymbolDefinitionSynchronizationEventCreator(
        IRepository<SymbolDefinition> repository)
    : AdministrativeEntityGenericSynchronizationEventCreator<
            SymbolDefinition,
            MiviZo.SymbolBuilder.Contracts.SymbolDefinitionContract>(repository,
        SynchronizationCreatorOrderEnum.Administration_Symbol,
        Common.Enums.EntityEnums.SynchronizationEventCategory.SymbolDefinition,
        Common.Enums.EntityEnums.SynchronizationEventType.SymbolDefinition_Edit),
    ISyncSymbolDefinitionSynchronizationEventCreator;
