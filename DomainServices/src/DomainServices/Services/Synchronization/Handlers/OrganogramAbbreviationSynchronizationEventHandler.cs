using Common.Enums.EntityEnums;
using Common.Logging;
using DomainModel.Entitites;
using DomainServices.Contracts.Administration.PredefinedOrganogram;
using DomainServices.Interfaces.Administration.PredefinedOrganogram;
using DomainServices.Interfaces.Synchronization.Handlers;
using Framework.DataAccess.DataContext.Repositories;

namespace DomainServices.Services.Synchronization.Handlers;

/// <summary>
/// Syncs organogram abbreviations through the shared administrative base. It maps the
/// organogram abbreviation create, edit and delete events to the predefined organogram service.
/// </summary>
public class OrganogramAbbreviationSynchronizationEventHandler(
        IPredefinedOrganogramService synchronizationEntityService,
        IRepository<OrganogramAbbreviation> repository,
        ILogger logger,
        ISynchronizationHandlerScopeProvider synchronizationHandlerScopeProvider)
    : AdministrativeEntityBaseSynchronizationEventHandler<PredefinedOrganogramAddContract, PredefinedOrganogramEditContract,
        PredefinedOrganogramDeleteContract, OrganogramAbbreviation>(
        logger, synchronizationEntityService, repository,
        SynchronizationEventCategory.OrganogramAbbreviation,
        SynchronizationEventType.OrganogramAbbreviation_Create,
        SynchronizationEventType.OrganogramAbbreviation_Edit,
        SynchronizationEventType.OrganogramAbbreviation_DeleteMany,
        synchronizationHandlerScopeProvider);
