/*
 * Hooks message types into the shared administrative synchronization base class by choosing the
 * entity, the contracts and the enum values.
 */
using DomainServices.Security.Sessions;
using Common.Enums.EntityEnums;
using DomainModel.Entitites.Messages;
using DomainServices.Contracts.Administration.MessageTypes;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Synchronization;
using DomainServices.Contracts.Synchronization.Events;
using DomainServices.Interfaces.Synchronization;
using DomainServices.Interfaces.Synchronization.Administration;
using Framework.DataAccess.DataContext.Repositories;
using Interfaces.CommonServices;

namespace DomainServices.Services.Synchronization.Administration;

/// <summary>
/// The contract named MessageTypeInputFormContract fills both the add and the edit positions.
/// ListIdsContract fills delete.
/// </summary>
public class MessageTypeSynchronizationSubservice : AdministrativeEntityBaseSynchronizationSubservice<MessageType, MessageTypeInputFormContract,
        MessageTypeInputFormContract, ListIdsContract>,
    IMessageTypeSynchronizationSubservice
{
    /// <summary>
    /// The constructor swaps the repository ahead of the emitter for the base call. The MessageType
    /// create, edit and delete-many values keep the base's positional order.
    /// </summary>
    public MessageTypeSynchronizationSubservice(IUserSessionManager userSessionManager, 
        ISynchronizationEventEmitterService synchronizationEventEmitterService, IRepository<MessageType> repository,
        IEntityPropertiesSetterService entityPropertiesSetterService)
        : base(userSessionManager, repository, synchronizationEventEmitterService, entityPropertiesSetterService, 
            SynchronizationEventCategory.MessageType, SynchronizationEventType.MessageType_Create, SynchronizationEventType.MessageType_Edit,
            SynchronizationEventType.MessageType_DeleteMany)
    {
    }
}
