/*
 * Applies synchronized message events for a mission to the local database. Each event's JSON
 * payload becomes a typed contract, which is passed to the domain service that matches the event
 * type. HandleEvent and ResolveEvent both open a handler scope for the event's session and funnel
 * into one dispatcher. Before any service runs, the contract's creation and modification records
 * are checked against the repositories. The event is skipped if something it creates already
 * exists, if something it modifies is missing, or, when dates are compared, if the stored row is
 * not older. Global-number assignments skip that check and only queue requests in a shared
 * container.
 */
using Common.Enums.EntityEnums;
using Common.Logging;
using Contracts.Messages;
using DomainModel.Common.Entities.Abstractions;
using DomainModel.Entitites.Crm;
using DomainModel.Entitites.Messages;
using DomainServices.Contracts.Mission.Crm;
using DomainServices.Contracts.Mission.Organogram;
using DomainServices.Contracts.Mission.Resources;
using DomainServices.Contracts.Synchronization.Events;
using DomainServices.Contracts.Synchronization.Messages;
using DomainServices.Contracts.Synchronization.Messages.InformationAndTemplates;
using DomainServices.Dto.Container.MessageNumbering;
using DomainServices.Interfaces.Mission;
using DomainServices.Interfaces.Mission.Organogram;
using DomainServices.Interfaces.Messages;
using DomainServices.Interfaces.Messages.Access;
using DomainServices.Interfaces.Messages.Internal;
using DomainServices.Interfaces.Synchronization.Handlers;
using DomainServices.Interfaces.Synchronization.Messages;
using DomainServices.Interfaces.Synchronization.Messages.InformationAndTemplates;
using DomainServices.Interfaces.Resources;
using DomainServices.Interfaces.Victims;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.EntityFrameworkCore;
using Common;
using System.Linq.Expressions;
using DomainServices.Contracts.MapObjects.Messages;
using DomainServices.Interfaces.Maps;
using DomainServices.Contracts.MapObjects;
using DomainServices.Contracts.Maps.MapNotes;
using DomainServices.Contracts.Victims;
using DomainServices.Contracts.Messages;

namespace DomainServices.Services.Synchronization.Handlers;
/// <summary>
/// Handles the Mission_Message event category. It splits that category by event type and keeps each
/// service call behind the repository checks in ValidateContract.
/// </summary>
internal class MessageSynchronizationEventHandler : BaseSynchronizationEventHandler, IMissionSynchronizationEventHandler
{
    private readonly IMessageService messageService;
    /// <summary>
    /// These message, history, task and favourite repositories are read only for the existence and
    /// modification-date checks. They are never written here.
    /// </summary>
    private readonly IRepository<MessageMarkerHistory> messageMarkerHistoryRepository;
    private readonly IRepository<MessageHistory> messageHistoryRepository;
    private readonly IRepository<Message> messageRepository;
    private readonly IRepository<CrmTask> crmTaskRepository;
    private readonly IRepository<MessageFavouriteForRole> messageFavouriteForRoleRepository;
    private readonly IRepository<PlannedMessage> plannedMessageRepository;
    /// <summary>
    /// Supplies the shared scope that wraps every service call in HandleContract. The scope is
    /// built from the whole synchronization contract, not just its inner payload.
    /// </summary>
    private readonly IMessageSynchronizationContextProvider messageSynchronizationContextProvider;
    /// <summary>
    /// Receives global-number requests from HandleAssignGlobalNumber, and only for message ids that
    /// already exist in the database.
    /// </summary>
    private readonly IAssignMessageNumberRequestContainer assignMessageNumberRequestContainer;
    private readonly ILogger logger;
    private readonly IMessagePropertyService messagePropertyService;
    private readonly IMessageMarkAsNotedService messageMarkAsNotedService;
    private readonly IMessageProcessingService messageProcessingService;
    private readonly IMessageForwardingService messageForwardingService;
    private readonly IPlannedMessageService plannedMessageService;
    private readonly ICrmTaskService crmTaskService;
    private readonly IStructureChangeSubservice structureChangeSubservice;
    private readonly IDispatchNoteSubservice dispatchNoteSubservice;
    private readonly IMapObjectService mapObjectService;
    private readonly IVictimService victimService;
    private readonly IMapNoteService mapNoteService;
    /// <summary>
    /// Opened around each event with the event's session. It is opened again inside
    /// ProcessBaseSynchronizationEvent, so the dispatch runs inside two nested scopes.
    /// </summary>
    private readonly ISynchronizationHandlerScopeProvider synchronizationHandlerScopeProvider;
    private readonly IMessageAttachmentService messageAttachmentService;
    private readonly IMessageViewStatusChangingService messageViewStatusChangingService;
    private readonly ITelemetryMessageService telemetryMessageService;

    public MessageSynchronizationEventHandler(IMessageService messageService,
        IRepository<MessageMarkerHistory> messageMarkerHistoryRepository,
        IRepository<MessageHistory> messageHistoryRepository,
        IRepository<Message> messageRepository,
        IRepository<CrmTask> crmTaskRepository,
        IRepository<MessageFavouriteForRole> messageFavouriteForRoleRepository,
        IMessageSynchronizationContextProvider messageSynchronizationContextProvider,
        IAssignMessageNumberRequestContainer assignMessageNumberRequestContainer,
        ILogger logger,
        IMessagePropertyService messagePropertyService,
        IMessageMarkAsNotedService messageMarkAsNotedService,
        IMessageProcessingService messageProcessingService,
        IMessageForwardingService messageForwardingService,
        IPlannedMessageService plannedMessageService,
        ICrmTaskService crmTaskService,
        IStructureChangeSubservice structureChangeSubservice,
        IDispatchNoteSubservice dispatchNoteSubservice,
        IMapObjectService mapObjectService,
        IVictimService victimService,
        IRepository<PlannedMessage> plannedMessageRepository,
        IMapNoteService mapNoteService,
        ISynchronizationHandlerScopeProvider synchronizationHandlerScopeProvider,
        IMessageAttachmentService messageAttachmentService,
        IMessageViewStatusChangingService messageViewStatusChangingService,
        ITelemetryMessageService telemetryMessageService)
    {
        this.messageService = messageService;
        this.messageMarkerHistoryRepository = messageMarkerHistoryRepository;
        this.messageHistoryRepository = messageHistoryRepository;
        this.messageRepository = messageRepository;
        this.crmTaskRepository = crmTaskRepository;
        this.messageFavouriteForRoleRepository = messageFavouriteForRoleRepository;
        this.messageSynchronizationContextProvider = messageSynchronizationContextProvider;
        this.assignMessageNumberRequestContainer = assignMessageNumberRequestContainer;
        this.logger = logger;
        this.messagePropertyService = messagePropertyService;
        this.messageMarkAsNotedService = messageMarkAsNotedService;
        this.messageProcessingService = messageProcessingService;
        this.messageForwardingService = messageForwardingService;
        this.plannedMessageService = plannedMessageService;
        this.crmTaskService = crmTaskService;
        this.structureChangeSubservice = structureChangeSubservice;
        this.dispatchNoteSubservice = dispatchNoteSubservice;
        this.mapObjectService = mapObjectService;
        this.victimService = victimService;
        this.plannedMessageRepository = plannedMessageRepository;
        this.mapNoteService = mapNoteService;
        this.synchronizationHandlerScopeProvider = synchronizationHandlerScopeProvider;
        this.messageAttachmentService = messageAttachmentService;
        this.messageViewStatusChangingService = messageViewStatusChangingService;
        this.telemetryMessageService = telemetryMessageService;
    }

    /// <summary>
    /// Matches this handler to Mission_Message events. Everything after this routes on the finer
    /// SynchronizationEventType.
    /// </summary>
    public override SynchronizationEventCategory EventCategory => SynchronizationEventCategory.Mission_Message;

    /// <summary>
    /// Processes an event without comparing modification dates. Any exception thrown inside is
    /// caught here and goes no further, so this method returns no result and raises nothing.
    /// </summary>
    public override async Task HandleEvent(BaseSynchronizationEvent currentEvent)
    {
        // Events that are not mission events are ignored before any scope is opened.
        if (currentEvent is not BaseMissionSynchronizationEvent missionEvent)
        {
            return;
        }

        try
        {
            using (synchronizationHandlerScopeProvider.Begin(currentEvent.CurrentSession))
            {
                await base.HandleEvent(currentEvent);
                // Passes validateDateModified false, so stale modification dates do not block the
                // event. Missing or already-created entities still do.
                await ProcessBaseSynchronizationEvent(currentEvent, validateDateModified: false);
            }
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Does the same processing as HandleEvent, but compares modification dates and returns the
    /// dispatcher's result. Exceptions propagate to the caller.
    /// </summary>
    public override async Task<bool> ResolveEvent(BaseSynchronizationEvent currentEvent)
    {
        using (synchronizationHandlerScopeProvider.Begin(currentEvent.CurrentSession))
        {
            await base.ResolveEvent(currentEvent);
            // True means the contract passed validation and its service method ran. False covers a
            // failed check, an unknown event type and the global-number event.
            return await ProcessBaseSynchronizationEvent(currentEvent, validateDateModified: true);
        }
    }

    /// <summary>
    /// Logs the start and end of the event, runs the base resolution step, then picks the contract
    /// type and service method by event type. The caller's date-check flag is forwarded, except for
    /// the few event types that force it off.
    /// </summary>
    private async Task<bool> ProcessBaseSynchronizationEvent(BaseSynchronizationEvent currentEvent, bool validateDateModified)
    {
        using (synchronizationHandlerScopeProvider.Begin(currentEvent.CurrentSession))
        {
            try
            {
                // Enum.GetName returns null for a value outside the enum, which would leave the
                // log line ending after the colon.
                logger.Info("MessageSynchronizationEventHandler, start: " + Enum.GetName(typeof(SynchronizationEventType), currentEvent.EventType));

                // The base resolution runs here for both entry points. HandleEvent has already
                // called base.HandleEvent, and ResolveEvent has already called base.ResolveEvent.
                await base.ResolveEvent(currentEvent);

                // Each case pairs a payload type with a service method of signature Func<T, Task>.
                // Delete, delete-planned, delete-marker and add-attachment always skip the date
                // comparison. Assign-global-number takes its own path without validation, and an
                // unlisted event type returns false without touching the database.
                return currentEvent.EventType switch
                {
                    SynchronizationEventType.Mission_Message_Api_Add => await ProcessBaseSynchronizationEvent<AddApiMessageContract>(currentEvent, messageService.AddApiMessage, validateDateModified),
                    SynchronizationEventType.Mission_Message_Add => await ProcessBaseSynchronizationEvent<AddMessageContract>(currentEvent, messageService.AddMessage, validateDateModified),
                    SynchronizationEventType.Mission_Message_Initial_Add => await ProcessBaseSynchronizationEvent<AddInitalMessageContract>(currentEvent, messageService.AddInitialMessage, validateDateModified),
                    SynchronizationEventType.Mission_Message_AddCrmTask => await ProcessBaseSynchronizationEvent<AddCrmTaskContract>(currentEvent, crmTaskService.AddTask, validateDateModified),
                    SynchronizationEventType.Mission_Message_AssignGlobalNumber => await ProcessMessageAssignGlobalNumber(currentEvent),
                    SynchronizationEventType.Mission_Message_ChangeProcessingStatus => await ProcessBaseSynchronizationEvent<MessageStatusProcessingContract>(currentEvent, messageProcessingService.ChangeProcessingStatus, validateDateModified),
                    SynchronizationEventType.Mission_Message_Delete => await ProcessBaseSynchronizationEvent<MessageDeleteContract>(currentEvent, messagePropertyService.HideMessage, validateDateModified: false),
                    SynchronizationEventType.Mission_Message_DeletePlanned => await ProcessBaseSynchronizationEvent<DeletePlannedMessageContract>(currentEvent, plannedMessageService.DeletePlannedMessage, validateDateModified: false),
                    SynchronizationEventType.Mission_Message_DeleteMessageMarker => await ProcessBaseSynchronizationEvent<DeleteMessageMarkerContract>(currentEvent, mapObjectService.DeleteMessageMarkerAsync, validateDateModified: false),
                    SynchronizationEventType.Mission_Message_Forward => await ProcessBaseSynchronizationEvent<ForwardMessageContract>(currentEvent, messageForwardingService.ForwardMessage, validateDateModified),
                    SynchronizationEventType.Mission_Message_MarkAsNoted => await ProcessBaseSynchronizationEvent<MessageMarkAsNotedContract>(currentEvent, messageMarkAsNotedService.MarkAsNoted, validateDateModified),
                    SynchronizationEventType.Mission_Message_SendDispatchNote => await ProcessBaseSynchronizationEvent<SendDispatchNoteContract>(currentEvent, dispatchNoteSubservice.SendDispatchNote, validateDateModified),
                    SynchronizationEventType.Mission_Message_SendPlanned => await ProcessBaseSynchronizationEvent<SendPlannedMessageContract>(currentEvent, plannedMessageService.SendPlannedMessage, validateDateModified),
                    SynchronizationEventType.Mission_Message_SendStructureChangeMessage => await ProcessBaseSynchronizationEvent<SendStructureChangeMessageContract>(currentEvent, structureChangeSubservice.SendStructureChangeMessage, validateDateModified),
                    SynchronizationEventType.Mission_Message_SetCrmTaskOrder => await ProcessBaseSynchronizationEvent<SetCrmTaskOrderContract>(currentEvent, crmTaskService.SetTaskOrder, validateDateModified),
                    SynchronizationEventType.Mission_Message_UpdateCrmTask => await ProcessBaseSynchronizationEvent<EditCrmTaskContract>(currentEvent, crmTaskService.UpdateTask, validateDateModified),
                    SynchronizationEventType.Mission_Message_UpdateFavouriteMessageFlag => await ProcessBaseSynchronizationEvent<MessageFlagUpdateContract>(currentEvent, messagePropertyService.UpdateFavouriteMessageFlag, validateDateModified),
                    SynchronizationEventType.Mission_Message_UpdateLocation => await ProcessBaseSynchronizationEvent<MessageLocationUpdateContract>(currentEvent, messagePropertyService.UpdateMessageLocation, validateDateModified),
                    SynchronizationEventType.Mission_Message_UpdateMessageMarker => await ProcessBaseSynchronizationEvent<UpdateMessageMarkerContract>(currentEvent, mapObjectService.UpdateMessageMarkerAsync, validateDateModified),
                    SynchronizationEventType.Mission_Message_UpdateNewsMessageFlag => await ProcessBaseSynchronizationEvent<MessageFlagUpdateContract>(currentEvent, messagePropertyService.UpdateNewsMessageFlag, validateDateModified),
                    SynchronizationEventType.Mission_Message_UpdatePressReleaseFlag => await ProcessBaseSynchronizationEvent<MessageFlagUpdateContract>(currentEvent, messagePropertyService.UpdatePressReleaseFlag, validateDateModified),
                    SynchronizationEventType.Mission_Message_UpdateSituationReportFlag => await ProcessBaseSynchronizationEvent<MessageFlagUpdateContract>(currentEvent, messagePropertyService.UpdateSituationReportFlag, validateDateModified),
                    SynchronizationEventType.Mission_Message_Viewed => await ProcessBaseSynchronizationEvent<MessageViewedContract>(currentEvent, messageViewStatusChangingService.MessageViewed, validateDateModified),
                    SynchronizationEventType.Mission_Message_SendVictimReport => await ProcessBaseSynchronizationEvent<SendVictimsReportContract>(currentEvent, victimService.SendVictimsReport, validateDateModified),
                    SynchronizationEventType.Mission_Message_SendMapNote => await ProcessBaseSynchronizationEvent<SendMapNoteContract>(currentEvent, mapNoteService.SendMapNote, validateDateModified),
                    SynchronizationEventType.Mission_Message_AddAttachment => await ProcessBaseSynchronizationEvent<AddMessageAttachmentContract>(currentEvent, messageAttachmentService.Add, validateDateModified: false),
                    SynchronizationEventType.Mission_Message_UpdateMessageStatusAsSent => await ProcessBaseSynchronizationEvent<Guid>(currentEvent, messagePropertyService.UpdateMessageStatusAsSent, validateDateModified),
                    SynchronizationEventType.Mission_Message_SendTelemetryMessage => await ProcessBaseSynchronizationEvent<SendTelemetryMessageContract>(currentEvent, telemetryMessageService.SendTelemetryMessage, validateDateModified),
                    _ => false
                };
            }
            catch (Exception ex)
            {
                // The exception is logged and rethrown. The finally block below still writes the
                // end log entry before it leaves.
                logger.Error(ex);
                throw;
            }
            finally
            {
                logger.Info("MessageSynchronizationEventHandler, end: " + Enum.GetName(typeof(SynchronizationEventType), currentEvent.EventType));
            }
        }
    }

    /// <summary>
    /// Deserializes the event's contract string into a SynchronizationMessageContract wrapping T.
    /// The method runs only if validation passes. For example, a Mission_Message_Viewed event
    /// deserializes to a MessageViewedContract payload, which goes to MessageViewed once both
    /// checks succeed.
    /// </summary>
    private async Task<bool> ProcessBaseSynchronizationEvent<T>(BaseSynchronizationEvent currentEvent, Func<T, Task> method, bool validateDateModified)
    {
        // The wrapper carries both the service payload in Contract and the creation and
        // modification records in Information that the validators read.
        var contract = JsonHelper.ToSpecifiedType<SynchronizationMessageContract<T>>(currentEvent.Contract);

        if (await ValidateContract(contract, validateDateModified))
        {
            await HandleContract(contract, method);
            return true;
        }

        // A rejected contract is logged and reported as false. Nothing is written, and no
        // exception is raised.
        logger.Info("MessageSynchronizationEventHandler, contract has not been handled.");

        return false;
    }

    /// <summary>
    /// Assign-global-number events carry a list of message and number pairs for one site. They are
    /// queued in the request container without running ValidateContract.
    /// </summary>
    private async Task<bool> ProcessMessageAssignGlobalNumber(BaseSynchronizationEvent currentEvent)
    {
        var contract = JsonHelper.ToSpecifiedType<SynchronizationAssignMessagesGlobalNumberContract>(currentEvent.Contract);

        HandleAssignGlobalNumber(contract);

        // The result is false whatever was queued, so ResolveEvent reports false for this event
        // type.
        return await Task.FromResult(false);
    }

    /// <summary>
    /// Runs the service method inside the shared synchronization scope built from the full
    /// contract. The scope therefore stays open for the whole awaited call and is disposed even
    /// when the call throws.
    /// </summary>
    private async Task HandleContract<T>(SynchronizationMessageContract<T> contract, Func<T, Task> method)
    {
        using (messageSynchronizationContextProvider.CreateSharedScope(contract))
        {
            try
            {
                await method.Invoke(contract.Contract);
            }
            catch (Exception ex)
            {
                // The error is logged here and then again by the dispatcher's catch when it is
                // rethrown.
                logger.Error(ex);
                throw;
            }
        }
    }

    /// <summary>
    /// Keeps only items whose message already exists locally. For items [A, B] where only A is
    /// stored, one request for A is queued with the contract's SiteId and A's global number, and B
    /// is dropped.
    /// </summary>
    private void HandleAssignGlobalNumber(SynchronizationAssignMessagesGlobalNumberContract contract)
    {
        // One query fetches the stored ids for every item at once. Each item is then checked
        // against this in-memory list instead of querying per item.
        var messageIdsInDatabase = messageRepository.GetMany(a => contract.Items.Select(b => b.MessageId).Contains(a.Id)).Select(a => a.Id).ToList();

        foreach (var assignGlobalNumberContract in contract.Items)
        {
            if (messageIdsInDatabase.Contains(assignGlobalNumberContract.MessageId))
            {
                assignMessageNumberRequestContainer.TryAdd(new AssignMessageNumberRequestDto(assignGlobalNumberContract.MessageId, contract.SiteId, assignGlobalNumberContract.GlobalNumber));
            }
        }
    }

    /// <summary>
    /// Runs the creation check first and the modification check only if it passes. A false from the
    /// creation check is returned as is.
    /// </summary>
    private async Task<bool> ValidateContract<T>(SynchronizationMessageContract<T> contract, bool validateDateModified)
    {
        var isValid = await ValidateCreationInformation(contract);

        return isValid
            ? await ValidateModificationInformation(contract, validateDateModified)
            : isValid;
    }

    /// <summary>
    /// Rejects the contract if any entity it declares as created, across six entity types, is
    /// already in the database. This avoids applying the same creation twice.
    /// </summary>
    private async Task<bool> ValidateCreationInformation<T>(SynchronizationMessageContract<T> contract)
    {
        // Maps each checked entity type to an existence query over a set of ids. Contract records
        // are matched to these types by their full type name.
        var @switch = new Dictionary<Type, Func<IEnumerable<Guid>, Task<bool>>>
        {
            { typeof(Message), ids => messageRepository.AnyAsync(m => ids.Contains(m.Id)) },
            { typeof(PlannedMessage), ids => plannedMessageRepository.AnyAsync(m => ids.Contains(m.Id)) },
            { typeof(CrmTask), ids => crmTaskRepository.AnyAsync(m => ids.Contains(m.Id)) },
            { typeof(MessageFavouriteForRole), ids => messageFavouriteForRoleRepository.AnyAsync(m => ids.Contains(m.Id)) },
            { typeof(MessageHistory), ids => messageHistoryRepository.AnyAsync(m => ids.Contains(m.Id)) },
            { typeof(MessageMarkerHistory), ids => messageMarkerHistoryRepository.AnyAsync(m => ids.Contains(m.Id)) }
        };

        foreach (var typeOfCreatedEntity in @switch.Keys)
        {
            // A contract with no creation records for a type gives an empty id list. The Contains
            // filter then matches no rows, and the check passes for that type.
            var creationInformationForEntities = GetCreationInformation(contract.Information, typeOfCreatedEntity);

            var entityIds = creationInformationForEntities
                                .Select(x => x.EntityId)
                                .Distinct()
                                .ToList();

            // A single existing id is enough to reject the whole contract. For example, if two
            // Message ids are created and one is already stored, the result is false.
            var entityExistsInDatabase = await @switch[typeOfCreatedEntity](entityIds);

            if (entityExistsInDatabase)
            {
                logger.Info("MessageSynchronizationEventHandler, ValidateCreationInformation, entity already exists in database.");
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Requires every entity the contract modifies to exist. When validateDateModified is true, it
    /// also requires each stored DateModified to be strictly older than the contract's. Only four
    /// types are checked here; the two history types appear only in the creation check.
    /// </summary>
    private async Task<bool> ValidateModificationInformation<T>(SynchronizationMessageContract<T> contract, bool validateDateModified)
    {
        var @switch = new Dictionary<Type, Func<IEnumerable<Guid>, Task<List<EntityIdWithDateModified>>>>
        {
            { typeof(Message), ids => messageRepository.GetMany(m => ids.Contains(m.Id)).Select(x => new EntityIdWithDateModified { EntityId = x.Id, DateModified = x.DateModified }).ToListAsync() },
            { typeof(PlannedMessage), ids => plannedMessageRepository.GetMany(m => ids.Contains(m.Id)).Select(x => new EntityIdWithDateModified { EntityId = x.Id, DateModified = x.DateModified }).ToListAsync() },
            { typeof(CrmTask), ids => crmTaskRepository.GetMany(m => ids.Contains(m.Id)).Select(x => new EntityIdWithDateModified { EntityId = x.Id, DateModified = x.DateModified }).ToListAsync() },
            { typeof(MessageFavouriteForRole), ids => messageFavouriteForRoleRepository.GetMany(m => ids.Contains(m.Id)).Select(x => new EntityIdWithDateModified { EntityId = x.Id, DateModified = x.DateModified }).ToListAsync() }
        };

        foreach (var typeOfModifiedEntity in @switch.Keys)
        {
            // Entities that this same contract also creates are left out. They are not expected to
            // exist before the event is applied.
            var modificationInformationForEntities = GetModificationInformation(contract.Information, typeOfModifiedEntity);

            var entityIds = modificationInformationForEntities
                                .Select(x => x.EntityId)
                                .Distinct()
                                .ToList();

            var entitiesInDatabase = await @switch[typeOfModifiedEntity](entityIds);

            // Ids are distinct, so a shorter result means some modified entity is missing. For
            // example, three ids with two stored rows returns false.
            if (entitiesInDatabase.Count() != entityIds.Count())
            {
                logger.Info("MessageSynchronizationEventHandler, ValidateModificationInformation, not all entities exists in database.");

                return false;
            }

            // Without date validation, existence is the only requirement for this type, and the
            // loop moves on to the next entity type.
            if (!validateDateModified)
            {
                continue;
            }

            foreach (var entityInDatabase in entitiesInDatabase)
            {
                // First finds the earliest record for this id in the contract. If the contract
                // lists one entity twice, only that first record's date is compared.
                var modificationInformationForEntity = modificationInformationForEntities.Where(x => x.EntityId == entityInDatabase.EntityId).First();

                // Equal dates also reject. A stored row modified at 10:00 against a contract
                // record dated 10:00 returns false, and only a later contract date passes.
                if (entityInDatabase.DateModified >= modificationInformationForEntity.DateModified)
                {
                    logger.Info("MessageSynchronizationEventHandler, ValidateModificationInformation, entity in database has newer modification date.");

                    return false;
                }
            }
        }

        return true;
    }

    /// <summary>
    /// Returns the contract's modification records for one entity type, minus any whose EntityId
    /// the same contract lists as created for that type.
    /// </summary>
    private IEnumerable<MessageSynchronizationModificationInfoContract> GetModificationInformation(
        List<IMessageSynchronizationContextBaseInfoContract> information,
        Type typeOfUpdatedEntity)
    {
        // This sequence is re-enumerated for every record tested below. It stays a lazy LINQ query
        // over the in-memory list.
        var idsOfCreatedEntities = GetCreationInformation(information, typeOfUpdatedEntity).Select(x => x.EntityId);

        return information.Where(s => s is MessageSynchronizationModificationInfoContract)
                                .Select(x => x as MessageSynchronizationModificationInfoContract)
                                .Where(x => x.TypeOfUpdatedEntity == typeOfUpdatedEntity.FullName && !idsOfCreatedEntities.Contains(x.EntityId));
    }

    /// <summary>
    /// Filters the mixed information list down to creation records whose TypeOfCreatedEntity equals
    /// the full name of the given type.
    /// </summary>
    private IEnumerable<MessageSynchronizationCreationInfoContract> GetCreationInformation(List<IMessageSynchronizationContextBaseInfoContract> information, Type typeOfCreatedEntity)
    {
        return information.Where(s => s is MessageSynchronizationCreationInfoContract).Select(s => s as MessageSynchronizationCreationInfoContract)
                                .Where(s => s.TypeOfCreatedEntity == typeOfCreatedEntity.FullName);
    }

    /// <summary>
    /// Projection target for the modification check. Only the id and DateModified are read from the
    /// database, not the full entity.
    /// </summary>
    private class EntityIdWithDateModified
    {
        public Guid EntityId { get; set; }
        public DateTime DateModified { get; set; }
    }
}
