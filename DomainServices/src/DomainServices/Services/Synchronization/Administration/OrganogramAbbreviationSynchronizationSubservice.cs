/*
 * Connects organogram abbreviations to the shared administrative synchronization base class. This
 * is the only subservice here whose add, edit and delete positions each take a different contract
 * type.
 */
using DomainServices.Security.Sessions;
using Common.Enums.EntityEnums;
using DomainModel.Entitites;
using DomainServices.Contracts.Administration.PredefinedOrganogram;
using DomainServices.Contracts.Synchronization;
using DomainServices.Contracts.Synchronization.Events;
using DomainServices.Interfaces.Synchronization;
using DomainServices.Interfaces.Synchronization.Administration;
using Framework.DataAccess.DataContext.Repositories;
using Interfaces.CommonServices;

namespace DomainServices.Services.Synchronization.Administration;

/// <summary>
/// The generic arguments are the entity, then the add contract, the edit contract and the delete
/// contract, all of them predefined organogram contracts instead of a shared form input and a list
/// of ids.
/// </summary>
public class OrganogramAbbreviationSynchronizationSubservice : AdministrativeEntityBaseSynchronizationSubservice<OrganogramAbbreviation,
        PredefinedOrganogramAddContract,
        PredefinedOrganogramEditContract, PredefinedOrganogramDeleteContract>,
    IOrganogramAbbreviationSynchronizationSubservice
{
    /// <summary>
    /// The dependencies are forwarded with the repository moved ahead of the emitter. The
    /// OrganogramAbbreviation category precedes its create, edit and delete-many types, and a swap
    /// among those three would still compile.
    /// </summary>
    public OrganogramAbbreviationSynchronizationSubservice(IUserSessionManager userSessionManager,
        ISynchronizationEventEmitterService synchronizationEventEmitterService, IRepository<OrganogramAbbreviation> repository,
        IEntityPropertiesSetterService entityPropertiesSetterService)
        : base(userSessionManager, repository, synchronizationEventEmitterService, entityPropertiesSetterService,
            SynchronizationEventCategory.OrganogramAbbreviation, SynchronizationEventType.OrganogramAbbreviation_Create,
            SynchronizationEventType.OrganogramAbbreviation_Edit,
            SynchronizationEventType.OrganogramAbbreviation_DeleteMany)
    {
    }
}
