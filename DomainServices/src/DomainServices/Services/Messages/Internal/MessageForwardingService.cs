/*
 * Builds the forwarding form for an existing message and carries out the forward itself. Both
 * paths load the message through GetMessageToForward, derive permission flags from the role
 * configuration, and ask the validation subservice whether forwarding is allowed. GetForm then
 * lists possible receivers split by kind, the allowed priorities and a suggested receiver.
 * ForwardMessage, inside one transaction, creates one new message per matching receiver, marks the
 * original Forwarded and records history, sync information and a change event. After commit it
 * updates markers and publishes a forward event. Permission and receiver checks are skipped while
 * a synchronization event is being handled.
 */
using Common.Enums.EntityEnums;
using Common.Exceptions;
using DomainModel.ChangeEvents;
using DomainModel.Common.Entities.Abstractions;
using DomainModel.Entitites.Messages;
using DomainServices.Contracts.Messages;
using DomainServices.Contracts.Security;
using DomainServices.Contracts.Messages.Receivers;
using DomainServices.Dto.Messages;
using DomainServices.Dto.Messages.Process;
using DomainServices.Dto.Messages.Receivers;
using DomainServices.Interfaces.Messages;
using DomainServices.Interfaces.Messages.Internal;
using DomainServices.Interfaces.Synchronization.Messages;
using DomainServices.Security.Roles;
using DomainServices.Security.Sessions;
using Framework.DataAccess.DataContext;
using Framework.DataAccess.DataContext.Repositories;
using Framework.Exceptions;
using Microsoft.EntityFrameworkCore;

namespace DomainServices.Services.Messages.Internal;

/// <summary>
/// Coordinates the forwarding subservices; it holds no state of its own beyond the injected
/// collaborators.
/// </summary>
internal class MessageForwardingService : IMessageForwardingService {
    private readonly IMessageForwardingValidationSubservice messageForwardingValidationSubservice;
    private readonly IMessageForwardingReceiverValidationSubservice messageForwardingReceiverValidationSubservice;
    private readonly IMessageAutomaticCopySubservice messageAutomaticCopySubservice;
    private readonly IMessageSenderSubservice messageSenderSubservice;
    private readonly IMessageReceiverSubservice messageReceiverSubservice;
    private readonly IMessageCreationSubservice messageCreationSubservice;
    private readonly IMessageMarkerSubservice messageMarkerSubservice;
    private readonly IUserSessionManager userSessionManager;
    /// <summary>
    /// Supplies the shared data context scope and the transaction that ForwardMessage wraps its
    /// writes in.
    /// </summary>
    private readonly IDataContextProvider<DomainModel.DataEntitiesContext> dataContextProvider;
    private readonly IRepository<Message> messageRepository;
    /// <summary>
    /// Collects change events such as the status update raised when the original message is
    /// forwarded.
    /// </summary>
    private readonly IMessageOperationContext messageOperationContext;
    private readonly IAssignMessageToMissionService assignMessageToMissionService;
    private readonly IMessageHistoryAddingSubservice messageHistoryAddingSubservice;
    private readonly IMessageSynchronizationSubservice messageSynchronizationSubservice;
    /// <summary>
    /// Creates the shared synchronization scope and supplies the context whose
    /// IsHandlingSynchronizationEvent flag decides whether permission checks run.
    /// </summary>
    private readonly IMessageSynchronizationContextProvider messageSynchronizationContextProvider;
    private readonly IAssignMessageToMissionSynchronizationContractProcessor assignMessageToMissionSynchronizationContractProcessor;
    private readonly IRelatedMessageService relatedMessageService;
    private readonly IRoleConfigurationManager roleConfigurationManager;
    private readonly IMessageOperatingUserProvider messageOperatingUserProvider;

    public MessageForwardingService(
        IMessageForwardingValidationSubservice messageForwardingValidationSubservice,
        IMessageForwardingReceiverValidationSubservice messageForwardingReceiverValidationSubservice,
        IMessageAutomaticCopySubservice messageAutomaticCopySubservice,
        IMessageSenderSubservice messageSenderSubservice,
        IMessageReceiverSubservice messageReceiverSubservice,
        IMessageCreationSubservice messageCreationSubservice,
        IMessageMarkerSubservice messageMarkerSubservice,
        IUserSessionManager userSessionManager,
        IDataContextProvider<DomainModel.DataEntitiesContext> dataContextProvider,
        IRepository<Message> messageRepository,
        IMessageOperationContext messageOperationContext,
        IAssignMessageToMissionService assignMessageToMissionService,
        IMessageHistoryAddingSubservice messageHistoryAddingSubservice,
        IMessageSynchronizationSubservice messageSynchronizationSubservice,
        IMessageSynchronizationContextProvider messageSynchronizationContextProvider,
        IAssignMessageToMissionSynchronizationContractProcessor assignMessageToMissionSynchronizationContractProcessor,
        IRelatedMessageService relatedMessageService,
        IRoleConfigurationManager roleConfigurationManager,
        IMessageOperatingUserProvider messageOperatingUserProvider) {
        this.messageForwardingValidationSubservice = messageForwardingValidationSubservice;
        this.messageForwardingReceiverValidationSubservice = messageForwardingReceiverValidationSubservice;
        this.messageAutomaticCopySubservice = messageAutomaticCopySubservice;
        this.messageSenderSubservice = messageSenderSubservice;
        this.messageReceiverSubservice = messageReceiverSubservice;
        this.messageCreationSubservice = messageCreationSubservice;
        this.messageMarkerSubservice = messageMarkerSubservice;
        this.userSessionManager = userSessionManager;
        this.dataContextProvider = dataContextProvider;
        this.messageRepository = messageRepository;
        this.messageOperationContext = messageOperationContext;
        this.assignMessageToMissionService = assignMessageToMissionService;
        this.messageHistoryAddingSubservice = messageHistoryAddingSubservice;
        this.messageSynchronizationSubservice = messageSynchronizationSubservice;
        this.messageSynchronizationContextProvider = messageSynchronizationContextProvider;
        this.assignMessageToMissionSynchronizationContractProcessor = assignMessageToMissionSynchronizationContractProcessor;
        this.relatedMessageService = relatedMessageService;
        this.roleConfigurationManager = roleConfigurationManager;
        this.messageOperatingUserProvider = messageOperatingUserProvider;
    }

    /// <summary>
    /// Throws ObjectNotFoundException when the message is neither in the given mission nor an
    /// unassigned external message, and ForbiddenOperationException when the role may not forward
    /// it. The flags come from the roleId argument, but the session's current role is what the
    /// preselection compares against.
    /// </summary>
    public async Task<GetForwardMessageFormContract> GetForm(Guid messageId, Guid missionId, Guid roleId) {
        var messageToForward = await this.GetMessageToForward(messageId, missionId) ?? throw new ObjectNotFoundException("No message to forward found.");

        var roleConfigurations = await this.roleConfigurationManager.GetRoleConfigurations();
        var isQualityManager = roleConfigurations[roleId].IsQualityManager;
        var isAssistant = roleConfigurations[roleId].IsAssistant;
        var isRadio = roleConfigurations[roleId].IsRadio;
        var isIncomingMailMonitoring = roleConfigurations[roleId].IsIncomingMailMonitoring;

        // Role ids of quality manager roles active in the current department for this mission;
        // only their presence matters for the permission check, while the ids feed the radio
        // preselection.
        var idsOfActiveQualityManagerRoles = (await this.userSessionManager.GetCurrentDepartmentActiveRolesInMission(missionId, false))
                                             .Where(s => roleConfigurations[s.RoleId].IsQualityManager)
                                             .Select(s => s.RoleId)
                                             .ToList();

        if (!this.messageForwardingValidationSubservice.CanForwardMessage(
                messageToForward,
                isQualityManager,
                isAssistant,
                isRadio,
                idsOfActiveQualityManagerRoles.Any(),
                isIncomingMailMonitoring)) {
            throw new ForbiddenOperationException();
        }

        var currentUserSession = await this.userSessionManager.GetCurrentUserSession();

        // The receiver source depends on the category: the four regular categories pass the role
        // flags, CRM tasks ignore them, and any other category throws NotSupportedException. The
        // result is materialized because it is enumerated several times below.
        var possibleReceivers = (await (messageToForward.Category switch {
            MessageCategoryEnum.Note or MessageCategoryEnum.InformationNote or MessageCategoryEnum.ExternalMessage or MessageCategoryEnum.Message
                => this.messageReceiverSubservice.GetMessagePossibleForwardReceivers(messageId, missionId, currentUserSession.DepartmentStationId, isQualityManager, isAssistant),
            MessageCategoryEnum.CrmTask => this.messageReceiverSubservice.GetCrmTaskPossibleForwardReceivers(missionId, currentUserSession.DepartmentStationId),
            _ => throw new NotSupportedException(),
        })).ToList();

        var forwardContract = new GetForwardMessageFormContract {
            MessageId = messageId,
            IsCrmMessage = messageToForward.Category == MessageCategoryEnum.CrmTask,
        };

        FillAvailableMessagePriorities(forwardContract, messageToForward);

        // Receivers are sorted by runtime type, and role receivers are further split on
        // IsExternal; a receiver of another type lands in none of these lists but is still seen by
        // the preselection.
        forwardContract.DepartmentReceivers = [.. possibleReceivers.Where(r => r is MessageDepartmentReceiverContract).Cast<MessageDepartmentReceiverContract>()];
        forwardContract.ExternalRoleReceivers = [.. possibleReceivers.Where(r => r is MessageRoleReceiverContract).Cast<MessageRoleReceiverContract>().Where(r => r.IsExternal)];
        forwardContract.RoleReceivers = [.. possibleReceivers.Where(r => r is MessageRoleReceiverContract).Cast<MessageRoleReceiverContract>().Where(r => !r.IsExternal)];
        forwardContract.ReceiverGroups = [.. possibleReceivers.Where(r => r is MessageGroupReceiverContract).Cast<MessageGroupReceiverContract>()];
        forwardContract.PreselectedRoleReceiver = this.CreatePreselectedRoleReceiver(
            messageToForward,
            isQualityManager,
            isAssistant,
            isRadio,
            idsOfActiveQualityManagerRoles,
            possibleReceivers,
            currentUserSession.CurrentRoleId);

        return forwardContract;
    }

    /// <summary>
    /// Shows the message's current priority as the default and offers the allowed priorities as
    /// image contracts; a CRM task gets an empty list.
    /// </summary>
    private static void FillAvailableMessagePriorities(GetForwardMessageFormContract forwardContract, Message messageToForward) {
        forwardContract.MessagePriority = messageToForward.Priority;

        var availablePriorities = GetAvailableMessagePriorities(messageToForward);
        forwardContract.MessagePriorities = availablePriorities.Select(p => new global::Common.Enums.EnumImageContract<MessagePriorityEnum>(p)).ToList();
    }

    /// <summary>
    /// Shared by the form and by ForwardMessage, so the priorities offered and the priorities
    /// accepted always agree.
    /// </summary>
    private static MessagePriorityEnum[] GetAvailableMessagePriorities(Message messageToForward) {
        if (messageToForward.Category is MessageCategoryEnum.CrmTask) {
            // CRM tasks don't have priorities, so we return empty array for them
            return [];
        }

        // Priorities available for forwarding depend on the priority of the original message
        return messageToForward.Priority == MessagePriorityEnum.Alarm
            ? [MessagePriorityEnum.Alarm] // Alarm messages can only be forwarded as alarm
            : [.. Enum.GetValues<MessagePriorityEnum>()]; // Other messages can be forwarded with any priority
    }

    /// <summary>
    /// Order matters. The shared sync and data context scopes are opened first so every step below
    /// shares them. Authorization runs before the transaction, and all writes run inside it. Marker
    /// updates and event publishing happen only after commit.
    /// </summary>
    public async Task ForwardMessage(ForwardMessageContract contract) {
        ArgumentNullException.ThrowIfNull(contract);
        using var scope = this.messageSynchronizationContextProvider.CreateSharedScope();
        using var sharedDataContextScope = this.dataContextProvider.CreateSharedDataContextScope();

        var currentUserSession = await this.userSessionManager.GetCurrentUserSession();
        // The selected role must be active in the session and the user must currently be in the
        // mission. The check runs only when a context exists and is not handling a synchronization
        // event, because a null context makes the lifted comparison false. Later lines read
        // SelectedRoleId and MissionId with .Value, so both must be set on every path.
        if (this.messageSynchronizationContextProvider.GetContext(false)?.IsHandlingSynchronizationEvent == false && (!contract.SelectedRoleId.HasValue || !currentUserSession.HasActiveRole(contract.SelectedRoleId.Value) ||
                !contract.MissionId.HasValue || !currentUserSession.IsCurrentlyInMission(contract.MissionId.Value))) {
            throw new ForbiddenOperationException();
        }

        // Declared outside the transaction so the post-commit marker loop can reach the ids.
        var createdMessagesIds = new List<Guid>();
        Message messageToForward;

        using (var transactionScope = this.dataContextProvider.CreateTransactionScope()) {
            // Incoming assignment data is applied before the lookup, so a message assigned
            // elsewhere can match the mission filter in GetMessageToForward.
            if (contract.AssignMessageToMissionSynchronizationData is not null) {
                await this.assignMessageToMissionSynchronizationContractProcessor.Process(contract.AssignMessageToMissionSynchronizationData);
            }

            messageToForward = await this.GetMessageToForward(contract.MessageId!.Value, contract.MissionId!.Value)
                               ?? throw new ObjectNotFoundException("No message to forward found.");

            // Flags are taken from the role selected in the contract, which the check above tied
            // to an active role of the session.
            var roleConfigurations = await this.roleConfigurationManager.GetRoleConfigurations();
            var isAssistant = roleConfigurations[contract.SelectedRoleId!.Value].IsAssistant;
            var isQualityManager = roleConfigurations[contract.SelectedRoleId!.Value].IsQualityManager;
            var isRadio = roleConfigurations[contract.SelectedRoleId!.Value].IsRadio;
            var isIncomingMailMonitoring = roleConfigurations[contract.SelectedRoleId!.Value].IsIncomingMailMonitoring;
            var isQualityManagerOnline = (await this.userSessionManager.GetCurrentDepartmentActiveRolesInMission(contract.MissionId!.Value, false))
                .Any(x => roleConfigurations[x.RoleId].IsQualityManager);

            // Uses the same rule as GetForm, so a forward the form would refuse is refused here
            // too.
            if (this.messageSynchronizationContextProvider.GetContext(false)?.IsHandlingSynchronizationEvent == false &&
                !this.messageForwardingValidationSubservice.CanForwardMessage(messageToForward, isQualityManager, isAssistant, isRadio, isQualityManagerOnline, isIncomingMailMonitoring)) {
                throw new ForbiddenOperationException();
            }

            if (this.messageSynchronizationContextProvider.GetContext(false)?.IsHandlingSynchronizationEvent == false) {
                // Checks the requested receivers against the mission and the role flags; this is
                // skipped under the same synchronization condition as above.
                await this.messageForwardingReceiverValidationSubservice.ValidateReceivers(messageToForward, contract.MissionId!.Value, contract.Receivers, isQualityManager, isAssistant);
            }

            // Only an external message can pass the lookup without a mission, and it is assigned
            // here. The returned assignment data is stored on the contract so the published event
            // carries it, and the returned message replaces the local one.
            if (!messageToForward.MissionId.HasValue) {
                (messageToForward, contract.AssignMessageToMissionSynchronizationData) = await this.assignMessageToMissionService.Assign(messageToForward, contract.MissionId!.Value);
            }

            // Quality manager takes precedence over assistant; a role that is neither leaves
            // CreatedBy null.
            MessageCreatedByEnum? messageCreatedBy = default;
            if (isQualityManager) {
                messageCreatedBy = MessageCreatedByEnum.QualityManager;
            }
            else if (isAssistant) {
                messageCreatedBy = MessageCreatedByEnum.Assistant;
            }

            // Only quality manager and radio roles may change the priority; for other roles the
            // original priority stays. An Alarm message rejects any requested value except Alarm,
            // and a CRM task rejects any non-null value. A null request clears the priority.
            if (isQualityManager || isRadio) {
                var availablePriorities = GetAvailableMessagePriorities(messageToForward);
                if (contract.MessagePriority.HasValue && !availablePriorities.Contains(contract.MessagePriority.Value)) {
                    throw new ForbiddenOperationException("The selected priority is not allowed for the message.");
                }

                // Set on the original before the copies are built, so regular and external copies
                // inherit the new priority.
                messageToForward.Priority = contract.MessagePriority;
            }

            // Returns one id per matching receiver, not per requested receiver.
            createdMessagesIds = [.. await this.CreateForwardedMessages(messageToForward, contract.Receivers, currentUserSession, messageCreatedBy)];

            // Set after the copies are created, so a regular copy still takes the original's
            // previous status.
            messageToForward.Status = MessageStatusEnum.Forwarded;
            // Continues with the message returned by ApplyTemplateIfNecessary rather than the one
            // passed in.
            messageToForward = this.messageSynchronizationContextProvider.GetContext(true).ApplyTemplateIfNecessary(messageToForward);
            await this.messageRepository.UpdateAsync(messageToForward);
            // Records the modification for synchronization using DateModified as it stands after
            // the update.
            this.messageSynchronizationContextProvider.GetContext(true).AddModificationInformation(messageToForward.Id, messageToForward.DateModified, typeof(Message), messageToForward.SiteId, messageToForward.MissionId);

            var messageOperatingUser = await this.messageOperatingUserProvider.Get();
            // The history entry stores the new Forwarded status together with the operating user.
            await this.messageHistoryAddingSubservice.Add(messageToForward.Id, messageToForward.Status, messageToForward.ViewStatus, messageOperatingUser);

            this.messageOperationContext.Add(new MissionMessageChangeInfoEvent(
                messageToForward.Id,
                messageToForward,
                ActionTypeEnum.Update,
                MessageChangeTypeEnum.Status,
                null,
                null));

            // Automatic copies are made only for the newly created messages, inside the same
            // transaction as the forward.
            await this.messageAutomaticCopySubservice.CreateAutomaticMessageCopies(createdMessagesIds);

            // An exception in any step above skips this commit.
            await transactionScope.CommitAsync();
        }

        // Runs after the commit and outside the transaction, so a failure from here on does not
        // undo the forward already committed.
        await this.messageMarkerSubservice.DeleteMarkerAsync(messageToForward.Id);

        foreach (var createdMessageId in createdMessagesIds) {
            await this.messageMarkerSubservice.AddMarkerHistoryEntryAsync(createdMessageId, true);
        }

        // The event is published with the contract, including any assignment data set above. That
        // data is then cleared from the contract.
        await this.messageSynchronizationSubservice.PublishForwardMessageEvent(contract);
        contract.AssignMessageToMissionSynchronizationData = null;
    }

    /// <summary>
    /// Matches by id within the mission, or an external message without a mission.
    /// SingleOrDefaultAsync yields null when nothing matches, which both callers turn into
    /// ObjectNotFoundException. Attachments, sender and receiver are loaded because the copies and
    /// the preselection read them.
    /// </summary>
    private async Task<Message> GetMessageToForward(Guid messageId, Guid missionId) => await this.messageRepository
         .GetAll()
         .Include(m => m.Attachments)
         .Include(m => m.Sender)
         .Include(m => m.Receiver)
         .Where(m => m.Id == messageId)
         .Where(m => m.MissionId == missionId || (m.MissionId == null && m.Category == MessageCategoryEnum.ExternalMessage))
         .SingleOrDefaultAsync();

    /// <summary>
    /// One sender is created and shared by all copies. It is built from the original sender,
    /// falling back to the current department and empty text. Each requested receiver can expand
    /// into several matching receivers. For example, two requested receivers that match three and
    /// one receivers give four new messages and four ids.
    /// </summary>
    private async Task<IEnumerable<Guid>> CreateForwardedMessages(
        Message messageToForward,
        IEnumerable<ForwardMessageReceiverContract> receivers,
        Contracts.Security.UserSessionContract currentUserSession,
        MessageCreatedByEnum? messageCreatedBy) {
        var createdMessageIds = new List<Guid>();

        var createSenderDto = new CreateMessageSenderDto {
            RoleId = messageToForward.Sender?.RoleId,
            DepartmentId = messageToForward.Sender?.DepartmentStationId ?? currentUserSession.DepartmentStationId,
            Text = messageToForward.Sender?.Text ?? string.Empty,
            MissionId = messageToForward.Sender?.MissionId,
        };
        var messageSender = await this.messageSenderSubservice.CreateMessageSender(createSenderDto);

        foreach (var receiverToCreate in receivers) {
            // The receiver department falls back to the current user's department, and MissionId
            // is read after any assignment done earlier in ForwardMessage.
            var createMessageReceiversDto = new CreateMessageReceiversDto {
                RoleId = receiverToCreate.RoleId,
                DepartmentId = receiverToCreate.DepartmentId ?? currentUserSession.DepartmentStationId,
                ReceiverGroupId = receiverToCreate.ReceiverGroupId,
                Text = receiverToCreate.Text,
                IsExternalRole = receiverToCreate.IsExternalRole,
                MissionId = messageToForward.MissionId,
            };

            var matchingMessageReceivers = await this.messageReceiverSubservice.CreateMatchingMessageReceivers(createMessageReceiversDto);

            foreach (var messageReceiver in matchingMessageReceivers) {
                // The three regular categories keep their own category on the copy, while external
                // messages and CRM tasks use dedicated builders; any other category throws
                // NotSupportedException.
                var createdMessageId = messageToForward.Category switch {
                    MessageCategoryEnum.Message => await this.CreateForwardedRegularMessage(
                            messageToForward, messageSender, messageReceiver, messageCreatedBy, MessageCategoryEnum.Message),
                    MessageCategoryEnum.Note => await this.CreateForwardedRegularMessage(
                            messageToForward, messageSender, messageReceiver, messageCreatedBy, MessageCategoryEnum.Note),
                    MessageCategoryEnum.InformationNote => await this.CreateForwardedRegularMessage(
                            messageToForward, messageSender, messageReceiver, messageCreatedBy, MessageCategoryEnum.InformationNote),
                    MessageCategoryEnum.ExternalMessage => await this.CreateForwardedExternalMessage(
                            messageToForward, messageSender, messageReceiver, messageCreatedBy),
                    MessageCategoryEnum.CrmTask => await this.CreateForwardedCrmMessage(messageToForward, messageSender, messageReceiver),
                    _ => throw new NotSupportedException(),
                };

                createdMessageIds.Add(createdMessageId);
            }
        }

        return createdMessageIds;
    }

    /// <summary>
    /// Copies nearly every field of the original, including status, priority and attachment
    /// references. It links the copy to the original through ParentMessageId. The original's
    /// related messages, excluding the original itself, are attached to the new message; this
    /// lookup repeats for every receiver.
    /// </summary>
    private async Task<Guid> CreateForwardedRegularMessage(
        Message messageToForward,
        MessageSenderDto messageSender,
        MessageReceiverDto messageReceiver,
        MessageCreatedByEnum? messageCreatedBy,
        MessageCategoryEnum messageCategory) {
        var attachments = messageToForward.Attachments.Select(a => new MessageAttachmentDto {
            DocumentArchiveFileId = a.DocumentArchiveFileId,
            FileCategory = a.FileCategory,
            Name = a.Name,
        }).ToList();

        var messageDto = new MessageDto {
            MessageGroupKey = messageToForward.MessageGroupKey,
            Receiver = messageReceiver,
            Sender = messageSender,
            Attachments = attachments,
            Accuracy = messageToForward.Accuracy,
            DateReminder = messageToForward.DateReminder,
            Direction = messageToForward.Direction,
            MapAddress = messageToForward.MapAddress,
            MapLatitude = messageToForward.MapLatitude,
            MapLongitude = messageToForward.MapLongitude,
            MessageSubTypeId = messageToForward.MessageSubTypeId,
            MessageTypeId = messageToForward.MessageTypeId,
            MissionId = messageToForward.MissionId,
            RelatedMissionId = messageToForward.RelatedMissionId,
            Priority = messageToForward.Priority,
            Status = messageToForward.Status,
            Text = messageToForward.Text,
            TransportWay = messageToForward.TransportWay,
            ParentMessageId = messageToForward.Id,
            IsParentMessageBeingForwarded = true,
            CreatedBy = messageCreatedBy,
        };

        var msg = await this.messageCreationSubservice.CreateMessage(messageCategory, messageDto);

        var relatedMessageIds = await this.relatedMessageService.GetRelatedMessages(new GetRelatedMessagesContract { IdsOfMessages = [messageToForward.Id] });
        if (relatedMessageIds.Any()) {
            await this.relatedMessageService.AddRelations(msg, relatedMessageIds.Select(r => r.MessageId).Where(r => r != messageToForward.Id));
        }

        return msg;
    }

    /// <summary>
    /// A CRM copy carries no attachments, priority or CreatedBy. It always starts Open with the
    /// System transport way, and it needs the original to have a mission.
    /// </summary>
    private async Task<Guid> CreateForwardedCrmMessage(Message messageToForward, MessageSenderDto messageSender, MessageReceiverDto receiverToCreate) {
        var messageDto = new MessageDto {
            MissionId = messageToForward.MissionId!.Value,
            Text = messageToForward.Text,
            CrmTaskId = messageToForward.CrmTaskId,
            Status = MessageStatusEnum.Open,
            DateReminder = messageToForward.DateReminder,
            MessageGroupKey = messageToForward.MessageGroupKey,
            Receiver = receiverToCreate,
            Sender = messageSender,
            TransportWay = MessageTransportWayEnum.System,
            ParentMessageId = messageToForward.Id,
            IsParentMessageBeingForwarded = true,
            Accuracy = messageToForward.Accuracy,
            MapAddress = messageToForward.MapAddress,
            MapLatitude = messageToForward.MapLatitude,
            MapLongitude = messageToForward.MapLongitude,
        };

        // Related messages are copied onto the new message in the same way as for regular copies,
        // leaving out the original itself.
        var msg = await this.messageCreationSubservice.CreateMessage(MessageCategoryEnum.CrmTask, messageDto);

        var relatedMessageIds = await this.relatedMessageService.GetRelatedMessages(new GetRelatedMessagesContract { IdsOfMessages = [messageToForward.Id] });
        if (relatedMessageIds.Any()) {
            await this.relatedMessageService.AddRelations(msg, relatedMessageIds.Select(r => r.MessageId).Where(r => r != messageToForward.Id));
        }

        return msg;
    }

    /// <summary>
    /// An external copy always starts Open rather than copying the status. By this point
    /// ForwardMessage has assigned a mission, which the MissionId read requires.
    /// </summary>
    private async Task<Guid> CreateForwardedExternalMessage(
        Message messageToForward,
        MessageSenderDto messageSender,
        MessageReceiverDto receiverToCreate,
        MessageCreatedByEnum? messageCreatedBy) {
        var attachments = messageToForward.Attachments.Select(a => new MessageAttachmentDto {
            DocumentArchiveFileId = a.DocumentArchiveFileId,
            FileCategory = a.FileCategory,
            Name = a.Name,
        }).ToList();

        var messageDto = new MessageDto {
            MissionId = messageToForward.MissionId!.Value,
            Priority = messageToForward.Priority,
            Direction = messageToForward.Direction,
            Text = messageToForward.Text,
            TransportWay = messageToForward.TransportWay,
            Status = MessageStatusEnum.Open,
            MessageGroupKey = messageToForward.MessageGroupKey,
            Receiver = receiverToCreate,
            Sender = messageSender,
            ParentMessageId = messageToForward.Id,
            IsParentMessageBeingForwarded = true,
            CreatedBy = messageCreatedBy,
            Attachments = attachments,
            Accuracy = messageToForward.Accuracy,
            DateReminder = messageToForward.DateReminder,
            MapAddress = messageToForward.MapAddress,
            MapLatitude = messageToForward.MapLatitude,
            MapLongitude = messageToForward.MapLongitude,
        };

        // Creates the copy under the external category no matter which receiver kind it is sent
        // to.
        var msg = await this.messageCreationSubservice.CreateMessage(MessageCategoryEnum.ExternalMessage, messageDto);

        var relatedMessageIds = await this.relatedMessageService.GetRelatedMessages(new GetRelatedMessagesContract { IdsOfMessages = [messageToForward.Id] });
        if (relatedMessageIds.Any()) {
            await this.relatedMessageService.AddRelations(msg, relatedMessageIds.Select(r => r.MessageId).Where(r => r != messageToForward.Id));
        }

        return msg;
    }

    /// <summary>
    /// For a quality manager or assistant, suggests the original role receiver when it differs from
    /// the session's current role. For a radio role, suggests another active quality manager,
    /// preferring one found under a department receiver, and returns a contract even when none
    /// matches. Every other case returns null.
    /// </summary>
    private ForwardMessagePreselectedRoleReceiverContract? CreatePreselectedRoleReceiver(
        Message messageToForward,
        bool isQualityManager,
        bool isAssistant,
        bool isRadio,
        List<Guid> idsOfActiveQualityManagerRoles,
        IEnumerable<IMessageReceiver> possibleReceivers,
        Guid? currentUserSessionRoleId) {
        if (messageToForward.Receiver.RoleId.HasValue && (isQualityManager || isAssistant) &&
            messageToForward.Receiver.RoleId.Value != currentUserSessionRoleId) {
            return new ForwardMessagePreselectedRoleReceiverContract {
                RoleId = messageToForward.Receiver.RoleId.Value,
                DepartmentStationId = messageToForward.Receiver.DepartmentStationId,
            };
        }

        if (isRadio) {
            // Compares a receiver's Id with role ids, so only role receivers can match, and the
            // user's own current role is left out.
            bool IsOtherActiveQualityManager(IMessageReceiver messageReceiver) =>
                idsOfActiveQualityManagerRoles.Contains(messageReceiver.Id) &&
                messageReceiver.Id != currentUserSessionRoleId;

            // Takes the first department receiver with such a child; its id becomes
            // DepartmentStationId of the suggestion.
            var forwardByDepartment = possibleReceivers
                .Where(r => r is MessageDepartmentReceiverContract)
                .Cast<MessageDepartmentReceiverContract>()
                .Where(s => s.Children.Any(messageReceiver => IsOtherActiveQualityManager(messageReceiver)))
                .FirstOrDefault();

            if (forwardByDepartment == null) {
                // Without a matching department, the first top-level receiver that matches is used
                // and no department is set.
                return new ForwardMessagePreselectedRoleReceiverContract() {
                    RoleId = possibleReceivers
                        .Where(s => IsOtherActiveQualityManager(s))
                        .Select(s => s.Id)
                        .FirstOrDefault(),
                };
            }
            else {
                return new ForwardMessagePreselectedRoleReceiverContract() {
                    DepartmentStationId = forwardByDepartment.Id,
                    RoleId = forwardByDepartment.Children
                        .Where(s => IsOtherActiveQualityManager(s))
                        .Select(s => s.Id)
                        .FirstOrDefault(),
                };
            }
        }

        // Reached when the role is not radio and the first rule did not apply.
        return null;
    }
}
