/*
 * Manages CRM tasks, where each task is stored once and fanned out into one message per resolved
 * receiver. Creating, editing and reordering each run inside a shared synchronization scope, a
 * shared data-context scope and then a database transaction. Change listeners are notified and
 * synchronization events are published only after the transaction commits. Read paths list active
 * or completed tasks visible to the caller's department, and build the add and edit forms. A
 * separate reminder pass sends follow-up messages for overdue tasks. Timeline placement for new or
 * moved tasks comes from GetHighestTaskEventOrder.
 */
using System.Collections.Immutable;
using Common;
using Common.Enums;
using Common.Enums.EntityEnums;
using Common.Exceptions;
using Common.Extensions;
using DomainModel;
using DomainModel.ChangeEvents;
using DomainModel.Common.Entities.Abstractions;
using DomainModel.Entitites.Crm;
using DomainModel.Entitites.Messages;
using DomainServices.Contracts.Messages.Receivers;
using DomainServices.Contracts.Mission.Crm;
using DomainServices.Contracts.Security;
using DomainServices.Dto.Messages;
using DomainServices.Dto.Messages.Process;
using DomainServices.Dto.Messages.Receivers;
using DomainServices.Dto.Mission.Crm;
using DomainServices.Interfaces.Localization;
using DomainServices.Interfaces.Messages;
using DomainServices.Interfaces.Messages.Internal;
using DomainServices.Interfaces.Messages.Internal.MessageReceivers;
using DomainServices.Interfaces.Mission;
using DomainServices.Interfaces.Notifiers;
using DomainServices.Interfaces.Synchronization.Messages;
using DomainServices.Security.Sessions;
using DomainServices.Services.Messages.Synchronization;
using Framework.DataAccess.DataContext;
using Framework.DataAccess.DataContext.Repositories;
using Framework.Exceptions;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Storage;

namespace DomainServices.Services.MissionServices;

internal class CrmTaskService : ICrmTaskService
{
    /// <summary>
    /// Statuses offered on the task forms. GetFormStatuses removes Open for the add form, so a new
    /// task can start only as InProcess, Completed or Canceled.
    /// </summary>
    private static readonly ImmutableHashSet<MessageProcessingStatusEnum> allowedSourceStatuses =
    [
        MessageProcessingStatusEnum.Open, MessageProcessingStatusEnum.InProcess, MessageProcessingStatusEnum.Completed, MessageProcessingStatusEnum.Canceled
    ];

    private readonly IUserSessionManager userSessionManager;
    private readonly IMessageSenderSubservice messageSenderSubservice;
    private readonly IMessageReceiverSubservice messageReceiverSubservice;
    private readonly IMessageCreationSubservice messageCreationSubservice;
    private readonly IMessageAutomaticCopySubservice messageAutomaticCopySubservice;
    private readonly ICrmTaskOrderSubservice crmTaskOrderSubservice;
    private readonly ICrmTaskReceiversSubservice crmTaskReceiversSubservice;
    private readonly ICrmTaskReceiverValidationSubservice crmTaskReceiverValidationSubservice;
    /// <summary>
    /// Supplies both the shared data-context scope and the transaction scopes, so repository calls
    /// made in one write method share one context and one transaction.
    /// </summary>
    private readonly IDataContextProvider<DataEntitiesContext> dataContextProvider;
    private readonly IRepository<CrmTask> crmTaskRepository;
    private readonly ICrmChangedNotifier crmChangedNotifier;
    private readonly IMessageReceiverTypeMatchingSubservice messageReceiverTypeMatchingSubservice;
    private readonly IRepository<MessageReceiverGroup> messageReceiverGroupRepository;
    private readonly ICrmTaskStatusSubservice crmTaskStatusSubservice;
    /// <summary>
    /// GetContext(false) may return null, which is why the permission checks read it with the
    /// null-conditional operator. GetContext(true) is used where the context is needed
    /// unconditionally.
    /// </summary>
    private readonly IMessageSynchronizationContextProvider messageSynchronizationContextProvider;
    private readonly IMessageSynchronizationSubservice messageSynchronizationSubservice;
    private readonly ILocalizationProvider localizationProvider;
    private readonly global::Common.Logging.ILogger logger;
    private readonly IRepository<CrmTimelineEvent> crmTimelineEventRepository;
    private readonly IRepository<MessageRelation> messageRelationRepository;

    /// <summary>
    /// Stores the injected collaborators unchanged, without null checks.
    /// </summary>
    public CrmTaskService(IRepository<CrmTimelineEvent> crmTimelineEventRepository, global::Common.Logging.ILogger logger, ILocalizationProvider localizationProvider,
        IRepository<MessageRelation> messageRelationRepository, IUserSessionManager userSessionManager, IMessageSenderSubservice messageSenderSubservice,
        IMessageReceiverSubservice messageReceiverSubservice, IMessageCreationSubservice messageCreationSubservice, IMessageAutomaticCopySubservice messageAutomaticCopySubservice,
        ICrmTaskOrderSubservice crmTaskOrderSubservice, ICrmTaskReceiversSubservice crmTaskReceiversSubservice, ICrmTaskReceiverValidationSubservice crmTaskReceiverValidationSubservice,
        IDataContextProvider<DataEntitiesContext> dataContextProvider, IRepository<CrmTask> crmTaskRepository, ICrmChangedNotifier crmChangedNotifier, IMessageReceiverTypeMatchingSubservice messageReceiverTypeMatchingSubservice,
        IRepository<MessageReceiverGroup> messageReceiverGroupRepository, ICrmTaskStatusSubservice crmTaskStatusSubservice, IMessageSynchronizationContextProvider messageSynchronizationContextProvider,
        IMessageSynchronizationSubservice messageSynchronizationSubservice)
    {
        this.userSessionManager = userSessionManager;
        this.messageSenderSubservice = messageSenderSubservice;
        this.messageReceiverSubservice = messageReceiverSubservice;
        this.messageCreationSubservice = messageCreationSubservice;
        this.messageAutomaticCopySubservice = messageAutomaticCopySubservice;
        this.crmTaskOrderSubservice = crmTaskOrderSubservice;
        this.crmTaskReceiversSubservice = crmTaskReceiversSubservice;
        this.crmTaskReceiverValidationSubservice = crmTaskReceiverValidationSubservice;
        this.dataContextProvider = dataContextProvider;
        this.crmTaskRepository = crmTaskRepository;
        this.crmChangedNotifier = crmChangedNotifier;
        this.messageReceiverTypeMatchingSubservice = messageReceiverTypeMatchingSubservice;
        this.messageReceiverGroupRepository = messageReceiverGroupRepository;
        this.crmTaskStatusSubservice = crmTaskStatusSubservice;
        this.messageSynchronizationContextProvider = messageSynchronizationContextProvider;
        this.messageSynchronizationSubservice = messageSynchronizationSubservice;
        this.messageRelationRepository = messageRelationRepository;
        this.localizationProvider = localizationProvider;
        this.logger = logger;
        this.crmTimelineEventRepository = crmTimelineEventRepository;
    }

    /// <inheritdoc />
    public async Task<AddCrmTaskContractResult> AddTask(AddCrmTaskContract contract)
    {
        using IDisposable synchronizationContext = messageSynchronizationContextProvider.CreateSharedScope(); 
        using IDisposable scope = dataContextProvider.CreateSharedDataContextScope();
        // Taken right after the shared synchronization scope is opened. The same context is later
        // used to apply templates to the new task.
        MessageSynchronizationContext messageSynchronizationContext = messageSynchronizationContextProvider.GetContext(true);
        // The null check runs after the scopes are opened; the using declarations still dispose
        // them when it throws.
        if (contract == null)
        {
            throw new ArgumentNullException(nameof(contract));
        }

        // The session supplies the department station that becomes the task owner and the default
        // receiver department. It also supplies the opened missions and active roles checked
        // below.
        UserSessionContract currentUserSession = await userSessionManager.GetCurrentUserSession();

        // The permission checks run only when a context is returned and it is not handling a
        // synchronization event. If the context is null, the expression becomes null == true,
        // which is false, so the checks are skipped in that case as well.
        if (!messageSynchronizationContextProvider.GetContext(false)?.IsHandlingSynchronizationEvent == true)
        {
            // The caller must have the task's mission open. A missing MissionId makes .Value throw
            // InvalidOperationException before this comparison.
            if (!currentUserSession.OpenedMissions.Any(m => m.MissionId == contract.MissionId!.Value))
            {
                throw new ForbiddenOperationException();
            }

            // Rejects the request with a validation error tied to SenderRoleId when the caller no
            // longer holds that role.
            if (!currentUserSession.HasActiveRole(contract.SenderRoleId!.Value))
            {
                throw new ValidationErrorException(new ValidationError
                {
                    MemberName = nameof(contract.SenderRoleId),
                    ClientMessage = new TranslatedClientMessage("Common_UserIsNoLongerInSelectedRole")
                });
            }

            // Validates the receivers as one collection against the mission, before anything is
            // written.
            await crmTaskReceiverValidationSubservice.ValidateCompleteReceiversCollection(contract.MissionId!.Value, contract.Receivers);
        }

        // Builds one sender, which is reused for every message of this task.
        var sender = await messageSenderSubservice.CreateMessageSender(new CreateMessageSenderDto
        {
            RoleId = contract.SenderRoleId!.Value,
            DepartmentId = currentUserSession.DepartmentStationId,
        });

        // Collects the ids of every message created here, so automatic copies can be made for all
        // of them in one call.
        var createdMessagesIds = new List<Guid>();
        // Computed before the task is inserted, so the new task cannot count itself. If the last
        // task under the related event has EventOrder 4, the new task gets 5. With no such task
        // the helper returns 1, so the new task gets 2. When the task is not shown on the
        // timeline, the helper returns null and null + 1 stays null.
        int? highestEventOrder = GetHighestTaskEventOrder(contract.MissionId ?? Guid.Empty, contract.IsShownOnTimeline, contract.RelatedTimelineEventId);

        using IDbContextTransaction transactionScope = dataContextProvider.CreateTransactionScope();
        // New tasks start with CrmOrder 0 and normal priority. UpdateTaskOrder below may change
        // both, depending on the status.
        var crmTask = new CrmTask
        {
            CrmOrder = 0,
            IsHighPriority = false,
            CrmPriority = contract.Priority!.Value,
            MissionId = contract.MissionId!.Value,
            DepartmentStationId = currentUserSession.DepartmentStationId,
            IsShownOnTimeline = contract.IsShownOnTimeline,
            CrmTimelineEventId = contract.RelatedTimelineEventId,
            EventOrder = highestEventOrder + 1
        };
        // Reassigned because the synchronization context returns the instance to be saved, which
        // need not be the one passed in.
        crmTask = messageSynchronizationContext.ApplyTemplateIfNecessary(crmTask);
        // The returned id becomes the CrmTaskId of every message created in the loop.
        Guid crmTaskId = await crmTaskRepository.AddAsync(crmTask);
        // Recorded after AddAsync, using the Id, DateCreated and SiteId the entity carries once it
        // has been added.
        messageSynchronizationContextProvider.GetContext(true).AddCreationInformation(crmTask.Id, crmTask.DateCreated, typeof(CrmTask), crmTask.SiteId, contract.MissionId!.Value);

        // Text receivers never get a message. They are returned to the caller together with their
        // receiver group name.
        var skippedTextReceivers = new List<SkippedTextReceiverContract>();
        // One group key is shared by every message of this task, across all receiver entries.
        Guid messageGroupKey = Guid.NewGuid();
        // Obsługę wiadomości krok po kroku
        foreach (AddCrmTaskReceiverContract addCrmTaskReceiverContract in contract.Receivers)
        {
            // When the entry has no department, the caller's own department station is used for
            // resolving receivers.
            CreateMessageReceiversDto dto = new()
            {
                RoleId = addCrmTaskReceiverContract.RoleId,
                DepartmentId = addCrmTaskReceiverContract.DepartmentId.HasValue ? addCrmTaskReceiverContract.DepartmentId : currentUserSession.DepartmentStationId,
                ReceiverGroupId = addCrmTaskReceiverContract.ReceiverGroupId
            };

            // The type match uses the entry's raw DepartmentId, without the fallback to the
            // caller's station applied to the DTO above.
            var receiverType = messageReceiverTypeMatchingSubservice.GetMatchingReceiverType(new MessageReceiverTypeMatchingDto
            {
                RoleId = addCrmTaskReceiverContract.RoleId,
                DepartmentId = addCrmTaskReceiverContract.DepartmentId,
                ReceiverGroupId = addCrmTaskReceiverContract.ReceiverGroupId
            });

            // One entry can resolve to several receivers, and each resolved receiver gets its own
            // message.
            IEnumerable<MessageReceiverDto> receivers = await messageReceiverSubservice.CreateMatchingMessageReceivers(dto);
            // Text receivers are filtered out only when the entry matches the Text kind. With any
            // other kind, every resolved receiver keeps its message.
            if (receiverType == MessageReceiverKindEnum.Text)
            {
                List<TextMessageReceiverDto> textReceivers = receivers.Where(r => r is TextMessageReceiverDto).Cast<TextMessageReceiverDto>().ToList();
                if (textReceivers.Any())
                {
                    // Assumes a Text entry always carries a ReceiverGroupId. The group is read
                    // only for its name, and the null-forgiving use below assumes the group
                    // exists.
                    MessageReceiverGroup? receiverGroup = await messageReceiverGroupRepository.GetSingleByIdAsync(addCrmTaskReceiverContract.ReceiverGroupId!.Value);

                    // Materialized with ToList, so the remaining receivers are enumerated once in
                    // the loop that follows.
                    receivers = receivers.Except(textReceivers).ToList();
                    skippedTextReceivers.AddRange(textReceivers.Select(r => new SkippedTextReceiverContract { SkippedTextReceiverName = r.Text, ReceiverGroupName = receiverGroup!.Name }));
                }
            }

            foreach (MessageReceiverDto receiver in receivers)
            {
                // The processing status is cast to MessageStatusEnum, so the cast depends on the
                // two enums sharing numeric values.
                var messageDto = new MessageDto
                {
                    MissionId = contract.MissionId!.Value,
                    Text = contract.Message,
                    Status = (MessageStatusEnum)contract.Status!.Value,
                    DateReminder = contract.AlarmAt,
                    MessageGroupKey = messageGroupKey,
                    Receiver = receiver,
                    Sender = sender,
                    TransportWay = MessageTransportWayEnum.System,
                    CrmTaskId = crmTaskId,
                };
                // Every message is created in the CrmTask category and inside the open
                // transaction.
                Guid createdMessageId = await messageCreationSubservice.CreateMessage(MessageCategoryEnum.CrmTask, messageDto);
                createdMessagesIds.Add(createdMessageId);
            }
        }

        // Runs once after all messages exist, with the full list of ids. An empty list is passed
        // on as is.
        await messageAutomaticCopySubservice.CreateAutomaticMessageCopies(createdMessagesIds);

        // Only statuses other than Open and Canceled put the task into the ordered list. Open and
        // Canceled tasks keep CrmOrder 0 and normal priority.
        if (contract.Status.Value != MessageProcessingStatusEnum.Open && contract.Status.Value != MessageProcessingStatusEnum.Canceled)
        {
            // Any priority other than Empty makes the task high priority. For example, a Completed
            // task with a non-Empty priority is ordered among the high-priority tasks.
            bool isHighPriority = contract.Priority.GetValueOrDefault() != CrmMessagePriorityEnum.Empty;
            await crmTaskOrderSubservice.UpdateTaskOrder(crmTaskId, isHighPriority, null);
        }

        // Commits before notifying and publishing. A failure in either call therefore happens
        // after the data is already saved.
        await transactionScope.CommitAsync();
        await crmChangedNotifier.TaskChanged(new CrmTaskChangedEvent
        {
            Status = contract.Status, CrmTaskId = crmTaskId, ActionType = ActionTypeEnum.Add, MissionId = contract.MissionId!.Value
        });
        // Publishes the incoming contract itself, not the created entities.
        await messageSynchronizationSubservice.PublishAddCrmTaskEvent(contract);
        
        var result = new AddCrmTaskContractResult
        {
            CrmTaskId = crmTaskId, SkippedTextReceivers = skippedTextReceivers
        };

        return result;
    }

    /// <inheritdoc />
    public async Task SendReminderToOverdueCRMTasks()
    {
        // One timestamp serves both the overdue test and the ReminderSent mark, so a task marked
        // in this pass matches the time it was selected.
        DateTime now = DateTime.UtcNow;
        // Selects tasks where at least one message has a reminder time that has passed, the task
        // has no ReminderSent yet, and that message is neither Completed nor InProcess. Receivers
        // and senders are loaded because each reminder copies them.
        List<CrmTask> overdueTasks = await crmTaskRepository.GetAll().Where(
            q => q.Messages.Any(p => p.DateReminder.HasValue && now >= p.DateReminder.Value
                                     && q.ReminderSent == null
                                     && p.Status != MessageStatusEnum.Completed
                                     && p.Status != MessageStatusEnum.InProcess))
                .Include(q => q.Messages)
                .ThenInclude(q => q.Receiver)
                .Include(q => q.Messages)
                .ThenInclude(q => q.Sender)
                .ToListAsync();

        // Nothing to do when no task is overdue; no culture or receiver lookups happen.
        if (overdueTasks.Count == 0)
        {
            return;
        }

        // Reminder texts are always localized in the de-DE culture, whatever the receiving user's
        // settings.
        var culture = new System.Globalization.CultureInfo("de-DE");

        // Each task is handled in its own try block, so a failure on one task does not stop the
        // others. No transaction is opened here, so reminders created before a failure are kept.
        foreach (CrmTask overdueTask in overdueTasks)
        {
            try
            {
                // Takes the receiver of every message of the task, including messages that are not
                // themselves overdue.
                IEnumerable<MessageReceiver> receivers = overdueTask.Messages.Select(q => q.Receiver);

                foreach (MessageReceiver receiver in receivers)
                {
                    // Receivers are re-resolved from role and department only. The receiver group
                    // of the original message is not passed.
                    var createMessageReceiversDto = new CreateMessageReceiversDto
                    {
                        RoleId = receiver.RoleId,
                        DepartmentId = receiver.DepartmentStationId
                    };

                    IEnumerable<MessageReceiverDto> matchingReceivers = await messageReceiverSubservice.CreateMatchingMessageReceivers(createMessageReceiversDto);

                    // The reminder's sender mirrors the sender of the message that owns this
                    // receiver.
                    var createSenderDto = new CreateMessageSenderDto
                    {
                        RoleId = receiver.Message.Sender.RoleId,
                        DepartmentId = receiver.Message.Sender.DepartmentStationId
                    };

                    MessageSenderDto sender = await messageSenderSubservice.CreateMessageSender(createSenderDto);

                    foreach (MessageReceiverDto matchingReceiver in matchingReceivers)
                    {
                        // The text is the localized title, the local number of the task's first
                        // message, a colon and the localized body, for example "Title 17: Body".
                        var messageDto = new MessageDto
                        {
                            MissionId = overdueTask.MissionId,
                            Text = $"{localizationProvider.GetLocalizedValue("CRMTaskReminderTitle", culture)} {overdueTask.Messages.First().LocalNumber}: {localizationProvider.GetLocalizedValue("CRMTaskReminderMessage", culture)}",
                            Status = MessageStatusEnum.Open,
                            Receiver = matchingReceiver,
                            Sender = sender,
                            TransportWay = MessageTransportWayEnum.System,
                            CrmTaskId = overdueTask.Id,
                        };

                        Guid createdMessageId = await messageCreationSubservice.CreateMessage(MessageCategoryEnum.CrmTask, messageDto);
                        // Each reminder is linked back to the task's first message, not to the
                        // message whose receiver triggered it.
                        await messageRelationRepository.AddAsync(new MessageRelation
                        {
                            MessageId = overdueTask.Messages.First().Id,
                            OtherMessageId = createdMessageId,
                            Id = Guid.NewGuid()
                        });
                    }
                }

                // Mark the task as sent
                overdueTask.ReminderSent = now;
                // Setting ReminderSent removes the task from later passes, because the query
                // requires it to be null.
                await crmTaskRepository.UpdateAsync(overdueTask);
            }
            catch (Exception e)
            {
                // Even after an error, ReminderSent is set, so a failing task is not picked up
                // again in later cycles.
                logger.Error(e, "CRMTaskReminderNotificationHostedService: an error occurred while running the cycle.");
                overdueTask.ReminderSent = now;
                await crmTaskRepository.UpdateAsync(overdueTask);
            }
        }
    }

    /// <inheritdoc />
    public async Task<CrmTaskFormContract> GetAddForm(Guid missionId)
    {
        // The possible receivers are limited to what the caller's department station can address
        // in this mission.
        UserSessionContract currentUserSession = await userSessionManager.GetCurrentUserSession();
        IEnumerable<IMessageReceiver> receivers = await messageReceiverSubservice.GetCrmTaskPossibleReceivers(missionId, currentUserSession.DepartmentStationId);
        // The add form passes false, so Open is not among the offered statuses.
        return await CreateFormContract(missionId, receivers, false);
    }

    /// <inheritdoc />
    public async Task<CrmTaskFormContract> GetEditForm(Guid crmTaskId)
    {
        UserSessionContract currentUserSession = await userSessionManager.GetCurrentUserSession();
        // The task must have at least one message in an active status. A task that exists but has
        // none is reported as not found.
        var crmTask = await crmTaskRepository.GetAll().Include(t => t.Messages).Where(t => t.Id == crmTaskId && t.Messages.Any(m => CrmTaskStatusSubservice.ActiveMessageStatuses.Contains(m.Status))).SingleOrDefaultAsync();
        if (crmTask == null)
        {
            throw new ObjectNotFoundException($"No matching CRM task found. ID: '{crmTaskId}'.");
        }

        // Only the department station that owns the task can open its edit form.
        if (crmTask.DepartmentStationId != currentUserSession.DepartmentStationId)
        {
            throw new ForbiddenOperationException();
        }

        IEnumerable<IMessageReceiver> receivers = await messageReceiverSubservice.GetCrmTaskPossibleReceivers(crmTask.MissionId, currentUserSession.DepartmentStationId);
        return await CreateFormContract(crmTask.MissionId, receivers, true);
    }

    /// <summary>
    /// Shared by both forms. isEditForm only affects the status list.
    /// </summary>
    private async Task<CrmTaskFormContract> CreateFormContract(Guid missionId, IEnumerable<IMessageReceiver> receivers, bool isEditForm)
    {
        if (receivers == null)
        {
            throw new ArgumentNullException(nameof(receivers));
        }

        // Every priority value is offered, including Empty. Receivers are split by their concrete
        // contract type, so an IMessageReceiver of any other type appears in none of the three
        // lists.
        var form = new CrmTaskFormContract
        {
            Priorities = Enum.GetValues(typeof(CrmMessagePriorityEnum)).Cast<CrmMessagePriorityEnum>().Select(e => new EnumImageContract<CrmMessagePriorityEnum>(e)).ToList(),
            Statuses = GetFormStatuses(isEditForm),
            ReceiverRoles = receivers.Where(r => r is MessageRoleReceiverContract).Cast<MessageRoleReceiverContract>().ToList(),
            ReceiverDepartments = receivers.Where(r => r is MessageDepartmentReceiverContract).Cast<MessageDepartmentReceiverContract>().ToList(),
            ReceiverGroups = receivers.Where(r => r is MessageGroupReceiverContract).Cast<MessageGroupReceiverContract>().ToList()
        };

        // Offers every timeline event of the mission, sorted by name, for linking the task.
        form.TimelineEvents = await crmTimelineEventRepository.GetMany(q => q.MissionId == missionId)
            .OrderBy(q => q.Name)
            .Select(q => new GetCrmTimeLineEventDto { Id = q.Id, Name = q.Name, Description = q.Description, StartDate = q.StartDate, EndDate = q.EndDate }).ToListAsync();

        return form;
    }

    /// <summary>
    /// For the edit form every allowed status is kept. For the add form Open is removed, leaving
    /// the other three.
    /// </summary>
    private IEnumerable<EnumImageContract<MessageProcessingStatusEnum>> GetFormStatuses(bool isEditForm)
    {
        return allowedSourceStatuses.Select(status => new EnumImageContract<MessageProcessingStatusEnum>(status))
                               .Where(status => isEditForm || status.Value != MessageProcessingStatusEnum.Open).ToList();
    }
    
    /// <inheritdoc />
    public async Task<IEnumerable<GetCrmTaskResultWithTimelineContract>> GetActiveTasks(GetCrmTasksContract contract)
    {
        if (contract == null)
        {
            throw new ArgumentNullException(nameof(contract));
        }

        UserSessionContract currentUserSession = await userSessionManager.GetCurrentUserSession();

        // Read-only query with no tracking. The filtered include loads only messages that are not
        // Canceled. The Any conditions that follow still test all of the task's messages. A task
        // is visible when the caller's station owns it or receives any of its messages, and at
        // least one message is active.
        IQueryable<CrmTask> queryable = crmTaskRepository.GetAll().AsNoTracking()
            .Include(q => q.CrmTimelineEvent)
            .Include(m => m.Messages.Where(message => message.Status != MessageStatusEnum.Canceled))
            .ThenInclude(m => m.Receiver)
            .Where(t => t.MissionId == contract.MissionId)
            .Where(t => t.DepartmentStationId == currentUserSession.DepartmentStationId
                        || t.Messages.Any(mes => mes.Receiver.DepartmentStationId == currentUserSession.DepartmentStationId))
            .Where(t => t.Messages.Any(m => CrmTaskStatusSubservice.ActiveMessageStatuses.Contains(m.Status)));

        if (!string.IsNullOrWhiteSpace(contract.SearchText))
        {
            // High-priority tasks are kept whatever the search text. The text is inserted between
            // % signs, so % or _ inside it act as LIKE wildcards.
            queryable = queryable.Where(t => t.IsHighPriority || t.Messages.Any(m => EF.Functions.Like(m.Text, string.Format("%{0}%", contract.SearchText))));
        }

        var crmTasks = await queryable.ToListAsync();

        // Ordering, numbering and the task status are computed in memory by CreateCrmTasksList.
        return CreateCrmTasksList(crmTasks);
    }

    /// <inheritdoc />
    public async Task<IEnumerable<GetCrmTaskResultWithTimelineContract>> GetCompletedTasks(GetCrmTasksContract contract)
    {
        if (contract == null)
        {
            throw new ArgumentNullException(nameof(contract));
        }

        UserSessionContract currentUserSession = await userSessionManager.GetCurrentUserSession();

        // Only tasks owned by the caller's station qualify. A task counts as completed when it has
        // at least one message in a completed status and no message in an active status.
        IQueryable<CrmTask> queryable = crmTaskRepository.GetAll().AsNoTracking()
            .Include(m => m.Messages)
            .ThenInclude(m => m.Receiver)
            .Where(t => t.MissionId == contract.MissionId && t.DepartmentStationId == currentUserSession.DepartmentStationId)
            .Where(t => t.Messages.Any(mes => CrmTaskStatusSubservice.CompletedMessageStatuses.Contains(mes.Status)
                                              && !t.Messages.Any(m => CrmTaskStatusSubservice.ActiveMessageStatuses.Contains(m.Status))));

        if (!string.IsNullOrWhiteSpace(contract.SearchText))
        {
            // Unlike the active list, high-priority tasks are not exempt from the text filter
            // here.
            queryable = queryable.Where(t => t.Messages.Any(m => EF.Functions.Like(m.Text, string.Format("%{0}%", contract.SearchText))));
        }

        var crmTasks = await queryable.ToListAsync();

        return CreateCrmTasksList(crmTasks);
    }

    /// <summary>
    /// Builds the rows shared by the active and completed lists from tasks whose messages and
    /// receivers are already loaded.
    /// </summary>
    private IEnumerable<GetCrmTaskResultWithTimelineContract> CreateCrmTasksList(List<CrmTask> crmTasks)
    {
        var result = new List<GetCrmTaskResultWithTimelineContract>();
        // Sorting on !IsHighPriority puts high-priority tasks first, and each part is then sorted
        // by CrmOrder. GroupBy keeps that order inside each group.
        IEnumerable<IGrouping<bool, CrmTask>> splittedCrmTasksByIsHighPriority = crmTasks.OrderBy(t => !t.IsHighPriority).ThenBy(t => t.CrmOrder).GroupBy(m => m.IsHighPriority);
        foreach (IGrouping<bool, CrmTask> group in splittedCrmTasksByIsHighPriority)
        {
            List<CrmTask> crmTasksList = group.ToList();
            // Numbering restarts in each group. Two high-priority tasks and three normal ones get
            // orders 1, 2 and then 1, 2, 3.
            for (var i = 1; i <= crmTasksList.Count; i++)
            {
                var crmTask = crmTasksList[i - 1];
                // Keeps only messages whose status value is defined in
                // MessageProcessingStatusEnum. It then keeps one message per receiver text, the
                // first one found, so receivers with the same text appear once.
                var messagesAndReceivers = crmTask.Messages.Where(m => Enum.IsDefined(typeof(MessageProcessingStatusEnum), (int)m.Status))
                    .Select(m => new { Message = m, MessageReceiver = m.Receiver }).GroupBy(q => q.MessageReceiver.Text)
                    .Select(q => q.First()).ToList();
                List<GetCrmTaskReceiverResultContract> messageReceivers = messagesAndReceivers.Select(pair => new GetCrmTaskReceiverResultContract
                {
                    MessageNumber = pair.Message.GlobalNumber ?? pair.Message.LocalNumber, Status = new EnumImageContract<MessageProcessingStatusEnum>((MessageProcessingStatusEnum)pair.Message.Status),
                    RoleId = pair.MessageReceiver.RoleId, DepartmentId = pair.MessageReceiver.DepartmentStationId, Text = pair.MessageReceiver.Text,
                }).ToList();

                // The task status is derived from the statuses of the deduplicated messages only.
                MessageProcessingStatusEnum taskStatus = crmTaskStatusSubservice.CalculateTaskProcessingStatus(messagesAndReceivers.Select(g => g.Message.Status));

                // Reminder time, completion time and text all come from the first remaining
                // message. First throws when no message survives the filters above.
                Message message = messagesAndReceivers.First().Message;
                // A task without an EventOrder is reported with -1.
                result.Add(new GetCrmTaskResultWithTimelineContract
                {
                    AlarmAt = message.DateReminder,
                    CompletedAt = message.DateCompleted,
                    EventOrder = crmTask.EventOrder ?? -1,
                    Message = message.Text,
                    IsHighPriority = crmTask.IsHighPriority,
                    CrmTaskId = crmTask.Id,
                    Order = i,
                    Priority = new EnumImageContract<CrmMessagePriorityEnum>(crmTask.CrmPriority),
                    Status = new EnumImageContract<MessageProcessingStatusEnum>(taskStatus),
                    Receivers = messageReceivers,
                    IsShownOnTimeline = crmTask.IsShownOnTimeline,
                    CrmTimelineEvent = crmTask.CrmTimelineEvent == null ? null : new GetCrmTimeLineEventDto
                    {
                        Id = crmTask.CrmTimelineEventId,
                        Name = crmTask.CrmTimelineEvent?.Name,
                        Description = crmTask.CrmTimelineEvent?.Description,
                        StartDate = crmTask.CrmTimelineEvent?.StartDate,
                        EndDate = crmTask.CrmTimelineEvent?.EndDate
                    }
                });
            }
        }

        return result;
    }

    /// <inheritdoc />
    public async Task SetTaskOrder(SetCrmTaskOrderContract contract)
    {
        using IDisposable synchronizationContext = messageSynchronizationContextProvider.CreateSharedScope(); 
        using IDisposable scope = dataContextProvider.CreateSharedDataContextScope();
        // The null check comes after the scopes are opened; they are still disposed when it
        // throws.
        if (contract == null)
        {
            throw new ArgumentNullException(nameof(contract));
        }

        using IDbContextTransaction transactionScope = dataContextProvider.CreateTransactionScope();
        // Ordering runs inside the transaction. The returned task supplies the id and mission for
        // the notification.
        CrmTask crmTask = await crmTaskOrderSubservice.UpdateTaskOrder(contract.CrmTaskId!.Value, contract.IsHighPriority!.Value, contract.Order);

        await transactionScope.CommitAsync();
        // Sent only after commit. The event carries no status, since ordering does not change it.
        await crmChangedNotifier.TaskChanged(new CrmTaskChangedEvent { CrmTaskId = crmTask.Id, ActionType = ActionTypeEnum.Update, MissionId = crmTask.MissionId });
    }

    /// <inheritdoc />
    public async Task<UpdateCrmTaskContractResult> UpdateTask(EditCrmTaskContract contract)
    {
        using IDisposable synchronizationContext = messageSynchronizationContextProvider.CreateSharedScope(); 
        using IDisposable scope = dataContextProvider.CreateSharedDataContextScope();

        // Taken right after the synchronization scope is opened, and used later to apply templates
        // before saving.
        MessageSynchronizationContext messageSynchronizationContext = messageSynchronizationContextProvider.GetContext(true);
        if (contract == null)
        {
            throw new ArgumentNullException(nameof(contract));
        }

        // Read before the transaction. Only the opened missions are used, for the mission check
        // below.
        UserSessionContract currentUserSession = await userSessionManager.GetCurrentUserSession();

        using IDbContextTransaction transactionScope = dataContextProvider.CreateTransactionScope();

        // Loaded inside the transaction with messages, receivers and senders, which the receiver
        // update and the status change work on.
        CrmTask crmTask = await GetCrmTask(contract);

        // Same null-conditional test as when adding. Only the opened-mission check is skipped for
        // synchronization events, and the sender role is not checked here.
        if (!messageSynchronizationContextProvider.GetContext(false)?.IsHandlingSynchronizationEvent == true
            && !currentUserSession.OpenedMissions.Any(m => m.MissionId == crmTask.MissionId))
        {
            throw new ForbiddenOperationException();
        }

        // Applies to every caller, synchronization events included. A task with no active message
        // cannot be edited.
        if (!crmTask.Messages.Any(m => CrmTaskStatusSubservice.ActiveMessageStatuses.Contains(m.Status)))
        {
            throw new InvalidOperationException("Only active CRM tasks can be edited.");
        }

        // Unlike adding, receiver validation also runs while a synchronization event is handled.
        await crmTaskReceiverValidationSubservice.ValidateCompleteReceiversCollection(crmTask.MissionId, contract.Receivers);

        // Returns the ids of messages created for new receivers and the text receivers that were
        // skipped.
        UpdateCrmTaskReceiversResultContract receiversUpdateResult = await crmTaskReceiversSubservice.UpdateCrmTaskReceivers(crmTask, contract);

        // Automatic copies are made only for newly created messages, not for messages that already
        // existed.
        if (receiversUpdateResult.CreatedMessagesIds.Any())
        {
            await messageAutomaticCopySubservice.CreateAutomaticMessageCopies(receiversUpdateResult.CreatedMessagesIds);
        }

        // Runs before the timeline fields change.
        await crmTaskStatusSubservice.ChangeTaskProcessingStatus(crmTask, contract.Status.Value);

        if (contract.IsShownOnTimeline)
        {
            // Compared against the stored values before they are overwritten below. Order is
            // recomputed only when the task moves to another event or becomes newly shown.
            // Otherwise its current EventOrder is kept.
            if (contract.RelatedTimelineEventId != crmTask.CrmTimelineEventId || !crmTask.IsShownOnTimeline)
            {
                crmTask.EventOrder = GetHighestTaskEventOrder(crmTask.MissionId, contract.IsShownOnTimeline, contract.RelatedTimelineEventId) + 1;
            }
        }
        else
        {
            // Hiding a task clears its order. A task that was already hidden keeps whatever it
            // had.
            if (crmTask.IsShownOnTimeline)
            {
                crmTask.EventOrder = null;
            }
        }
        // Assigned only after the EventOrder decision, because that decision reads the old
        // IsShownOnTimeline and CrmTimelineEventId.
        crmTask.CrmPriority = contract.Priority.Value;
        crmTask.IsShownOnTimeline = contract.IsShownOnTimeline;
        crmTask.CrmTimelineEventId = contract.RelatedTimelineEventId;
        // Reassigned because the synchronization context returns the instance to be saved.
        crmTask = messageSynchronizationContext.ApplyTemplateIfNecessary(crmTask);
        await crmTaskRepository.UpdateAsync(crmTask);

        // Recorded after the update, using the DateModified the task carries at that point.
        messageSynchronizationContextProvider.GetContext(true).AddModificationInformation(crmTask.Id, crmTask.DateModified, typeof(CrmTask), crmTask.SiteId, crmTask.MissionId);

        // Commit comes before the notification and the synchronization event, which both send the
        // requested status.
        await transactionScope.CommitAsync();
        await crmChangedNotifier.TaskChanged(new CrmTaskChangedEvent { Status = contract.Status, CrmTaskId = crmTask.Id, ActionType = ActionTypeEnum.Update, MissionId = crmTask.MissionId });
        await messageSynchronizationSubservice.PublishUpdateCrmTaskEvent(contract);

        // Only the skipped text receivers are reported back. The newly created message ids are
        // not.
        var result = new UpdateCrmTaskContractResult
        {
            SkippedTextReceivers = receiversUpdateResult.SkipedTextReceivers
        };
        
        return result;
    }

    /// <summary>
    /// Loads the task with every message, receiver and sender. An unknown id throws
    /// ObjectNotFoundException, and a missing CrmTaskId throws on .Value.
    /// </summary>
    private async Task<CrmTask> GetCrmTask(EditCrmTaskContract contract)
    {
        var crmTask = await crmTaskRepository.GetAll().Include(t => t.Messages).ThenInclude(t => t.Receiver).Include(t => t.Messages).ThenInclude(t => t.Sender).Where(t => t.Id == contract.CrmTaskId!.Value).SingleOrDefaultAsync();
        if (crmTask == null)
        {
            throw new ObjectNotFoundException($"No matching CRM task found. ID: '{contract.CrmTaskId}'.");
        }

        return crmTask;
    }

    /// <summary>
    /// Returns null when the task is not shown on the timeline. Callers add 1, so null stays null
    /// and such a task gets no EventOrder.
    /// </summary>
    private int? GetHighestTaskEventOrder(Guid missionId, bool isShownInTimeline, Guid? relatedTimelineEventId = null)
    {
        int? lastEventOrder = null;
        if (isShownInTimeline)
        {
            if (relatedTimelineEventId != null)
            {
                // Takes the highest EventOrder among the mission's tasks linked to this event,
                // whether or not they are shown. When there are none, or that task has no order, 1
                // is used, so the next task gets 2.
                CrmTask? lastTask = crmTaskRepository.GetMany(task => task.MissionId == missionId && task.CrmTimelineEventId == relatedTimelineEventId!.Value).OrderBy(task => task.EventOrder).LastOrDefault();
                lastEventOrder = lastTask?.EventOrder ?? 1;
            }
            else
            {
                // Without an event, only shown tasks with no event link are considered. When the
                // last of them has no EventOrder, null is returned and the caller's + 1 also gives
                // null.
                IOrderedQueryable<CrmTask> tasksWithoutTimelineEvent = crmTaskRepository.GetMany(task => task.MissionId == missionId && task.IsShownOnTimeline && task.CrmTimelineEventId == null).OrderBy(task => task.EventOrder);
                if (tasksWithoutTimelineEvent.Any())
                {
                    lastEventOrder = tasksWithoutTimelineEvent.Last().EventOrder;
                }
                else
                {
                    // With no such tasks, 1 is returned, so the first task shown without an event
                    // gets EventOrder 2.
                    lastEventOrder = 1;
                }
            }
        }

        return lastEventOrder;
    }
}
