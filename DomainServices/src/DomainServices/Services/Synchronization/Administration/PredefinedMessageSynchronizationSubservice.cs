/*
 * Gives predefined messages the shared administrative synchronization behaviour by supplying type
 * arguments and enum values. There is nothing in the body beyond the constructor.
 */
using DomainServices.Security.Sessions;
using Common.Enums.EntityEnums;
using DomainModel.Entitites;
using DomainServices.Contracts.Administration.PredefinedMessages;
using DomainServices.Contracts.Common;
using DomainServices.Interfaces.Synchronization;
using DomainServices.Interfaces.Synchronization.Administration;
using Framework.DataAccess.DataContext.Repositories;
using Interfaces.CommonServices;

namespace DomainServices.Services.Synchronization.Administration;

/// <summary>
/// FormPredefinedMessageInputContract serves both add and edit, and ListIdsContract serves the
/// delete step.
/// </summary>
public class PredefinedMessageSynchronizationSubservice : AdministrativeEntityBaseSynchronizationSubservice<PredefinedMessage, FormPredefinedMessageInputContract,
        FormPredefinedMessageInputContract, ListIdsContract>,
    IPredefinedMessageSynchronizationSubservice
{
    /// <summary>
    /// The repository goes to the base before the emitter, and the PredefinedMessage category leads
    /// the create, edit and delete-many types. That positional order matters, because one enum type
    /// fills all three.
    /// </summary>
    public PredefinedMessageSynchronizationSubservice(IUserSessionManager userSessionManager, ISynchronizationEventEmitterService synchronizationEventEmitterService, IRepository<PredefinedMessage> repository, IEntityPropertiesSetterService entityPropertiesSetterService)
        : base(userSessionManager, repository, synchronizationEventEmitterService, entityPropertiesSetterService,
            SynchronizationEventCategory.PredefinedMessage, SynchronizationEventType.PredefinedMessage_Create,
            SynchronizationEventType.PredefinedMessage_Edit,
            SynchronizationEventType.PredefinedMessage_DeleteMany)
    {
    }
}
