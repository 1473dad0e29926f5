/*
 * Binds the generic administrative synchronization subservice to the AbbreviationDescription
 * entity, with the message-abbreviation form contract for both create and edit and a list of ids
 * for deletion. All of its behaviour comes from the base class.
 */
using Framework.DataAccess.DataContext.Repositories;
using DomainServices.Contracts.Administration.MessageAbbreviations;
using DomainServices.Contracts.Common;
using DomainServices.Interfaces.Synchronization.Administration;
using Common.Enums.EntityEnums;
using DomainServices.Security.Sessions;
using DomainServices.Interfaces.Synchronization;
using Interfaces.CommonServices;
using DomainModel.Entitites;

namespace DomainServices.Services.Synchronization.Administration;

public class AbbreviationDescriptionSynchronizationSubservice : AdministrativeEntityBaseSynchronizationSubservice<
    AbbreviationDescription, MessageAbbreviationFormInputContract, MessageAbbreviationFormInputContract,
    ListIdsContract>, IAbbreviationDescriptionSynchronizationSubservice
{


    /// <summary>
    /// Forwards the injected services to the base, with the repository moved to second place. It
    /// also fixes the category and the create, edit and delete-many event types that the base uses
    /// for this entity.
    /// </summary>
    public AbbreviationDescriptionSynchronizationSubservice(
        IUserSessionManager userSessionManager,
        ISynchronizationEventEmitterService synchronizationEventEmitterService, IRepository<AbbreviationDescription> repository,
        IEntityPropertiesSetterService entityPropertiesSetterService)
        : base(
            userSessionManager, repository, synchronizationEventEmitterService, entityPropertiesSetterService,
            SynchronizationEventCategory.AbbreviationDescription,
            SynchronizationEventType.AbbreviationDescription_Create,
            SynchronizationEventType.AbbreviationDescription_Edit,
            SynchronizationEventType.AbbreviationDescription_DeleteMany)
    {

    }
}
