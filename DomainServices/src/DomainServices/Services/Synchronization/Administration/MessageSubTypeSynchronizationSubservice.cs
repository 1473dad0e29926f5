/*
 * Wires message subtypes into the shared administrative synchronization base class. The only
 * member is a constructor that forwards its dependencies along with the fixed category and event
 * values.
 */
using DomainServices.Security.Sessions;
using Common.Enums.EntityEnums;
using DomainModel.Entitites;
using DomainModel.Entitites.Messages;
using DomainServices.Contracts.Administration.MessageSubTypes;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Synchronization;
using DomainServices.Contracts.Synchronization.Events;
using DomainServices.Interfaces.Synchronization;
using DomainServices.Interfaces.Synchronization.Administration;
using Framework.DataAccess.DataContext.Repositories;
using Interfaces.CommonServices;

namespace DomainServices.Services.Synchronization.Administration;

/// <summary>
/// MessageSubTypeFormInputContract is used for both add and edit, and ListIdsContract for delete.
/// </summary>
public class MessageSubTypeSynchronizationSubservice : AdministrativeEntityBaseSynchronizationSubservice<MessageSubType, MessageSubTypeFormInputContract,
        MessageSubTypeFormInputContract, ListIdsContract>,
    IMessageSubTypeSynchronizationSubservice
{
    /// <summary>
    /// The repository must be typed on MessageSubType, the same entity as the first generic
    /// argument. The event types follow the category in create, edit, delete-many order.
    /// </summary>
    public MessageSubTypeSynchronizationSubservice(IUserSessionManager userSessionManager,
        ISynchronizationEventEmitterService synchronizationEventEmitterService, IRepository<MessageSubType> repository,
        IEntityPropertiesSetterService entityPropertiesSetterService)
        : base(userSessionManager, repository, synchronizationEventEmitterService, entityPropertiesSetterService,
            SynchronizationEventCategory.MessageSubType, SynchronizationEventType.MessageSubType_Create,
            SynchronizationEventType.MessageSubType_Edit,
            SynchronizationEventType.MessageSubType_DeleteMany)
    {
    }
}
