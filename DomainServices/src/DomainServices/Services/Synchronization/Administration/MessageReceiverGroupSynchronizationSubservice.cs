/*
 * Connects message receiver groups to the shared administrative synchronization base class. The
 * entity type comes from the messages entity namespace rather than the general one.
 */
using DomainServices.Security.Sessions;
using Common.Enums.EntityEnums;
using DomainModel.Entitites.Messages;
using DomainServices.Contracts.Administration.MessageReceiverGroups;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Synchronization;
using DomainServices.Contracts.Synchronization.Events;
using DomainServices.Interfaces.Synchronization;
using DomainServices.Interfaces.Synchronization.Administration;
using Framework.DataAccess.DataContext.Repositories;
using Interfaces.CommonServices;

namespace DomainServices.Services.Synchronization.Administration;

/// <summary>
/// The plural form-input contract serves both add and edit, and ListIdsContract serves deletion.
/// </summary>
public class MessageReceiverGroupSynchronizationSubservice : AdministrativeEntityBaseSynchronizationSubservice<MessageReceiverGroup,
        MessageReceiverGroupsFormInputContract,
        MessageReceiverGroupsFormInputContract, ListIdsContract>,
    IMessageReceiverGroupSynchronizationSubservice
{
    /// <summary>
    /// The four dependencies pass through with the repository moved before the emitter. The
    /// MessageReceiverGroup category is followed by the create, edit and delete-many types, and all
    /// three come from one enum, so their positional order must be kept by hand.
    /// </summary>
    public MessageReceiverGroupSynchronizationSubservice(IUserSessionManager userSessionManager,
        ISynchronizationEventEmitterService synchronizationEventEmitterService, IRepository<MessageReceiverGroup> repository,
        IEntityPropertiesSetterService entityPropertiesSetterService)
        : base(userSessionManager, repository, synchronizationEventEmitterService, entityPropertiesSetterService,
            SynchronizationEventCategory.MessageReceiverGroup, SynchronizationEventType.MessageReceiverGroup_Create,
            SynchronizationEventType.MessageReceiverGroup_Edit,
            SynchronizationEventType.MessageReceiverGroup_DeleteMany)
    {
    }
}
