/*
 * Adds a message that is not a note. After a role check, it creates one message per resolved
 * receiver, information notes for CC receivers, and automatic copies, all inside one database
 * transaction. AddMessage checks permission and then calls AddNewMessage. That method deletes any
 * planned message being replaced, creates the receiver messages, links them to a related message,
 * and creates CC notes whose parent is the first created message. It can also deploy a simulation
 * message before committing. Every message created by one call shares a fresh group key, and the
 * current session is fetched again in each step that needs it.
 */
using Common.Enums.EntityEnums;
using Common.Exceptions;
using DomainModel;
using DomainServices.Dto.Messages;
using DomainServices.Dto.Messages.Process;
using DomainServices.Dto.Messages.Receivers;
using DomainServices.Interfaces.Messages;
using DomainServices.Interfaces.Messages.Internal;
using DomainServices.Interfaces.Messages.Internal.MessageAddingStrategies;
using DomainServices.Interfaces.Missions;
using DomainServices.Interfaces.Simulation;
using DomainServices.Interfaces.Synchronization.Messages;
using Framework.DataAccess.DataContext;
using Microsoft.EntityFrameworkCore.Storage;
using DomainServices.Contracts.Messages;
using DomainServices.Contracts.Security;
using DomainServices.Contracts.Simulation.Scheduler;
using DomainServices.Security.Sessions;
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Collections.Generic;

namespace DomainServices.Services.Messages.Internal.MessageCreationStrategies;

/// <summary>
/// Chosen for non-note additions. It keeps no per-call state, so all data for one addition flows
/// through method parameters and locals.
/// </summary>
internal class RegularMessageSendingStrategy : IMessageAddingStrategy
{
    /// <summary>
    /// Source of the transaction that wraps every write made by AddNewMessage.
    /// </summary>
    private readonly IDataContextProvider<DataEntitiesContext> _dataContextProvider;
    /// <summary>
    /// Consulted only in AddMessage, to decide whether the active-role check applies.
    /// </summary>
    private readonly IMessageSynchronizationContextProvider _messageSynchronizationContextProvider;
    private readonly IMessageReceiverSubservice _messageReceiverSubservice;
    private readonly IMessageSenderSubservice _messageSenderSubservice;
    private readonly IMessageCreationSubservice _messageCreationSubservice;
    private readonly IMessageAutomaticCopySubservice _messageAutomaticCopySubservice;
    private readonly IUserSessionManager _userSessionManager;
    private readonly IMessageMarkerSubservice _messageMarkerSubservice;
    private readonly IPlannedMessageDeletingSubservice _plannedMessageDeletingSubservice;
    private readonly IMessageInformationNoteValidationSubservice _messageInformationNoteValidationSubservice;
    private readonly IStorybookService _storybookService;
    private readonly IMultiMissionService _multiMissionService;
    private readonly IRelatedMessageService _relatedMessageService;

    public RegularMessageSendingStrategy(IDataContextProvider<DataEntitiesContext> dataContextProvider,
        IMessageSynchronizationContextProvider messageSynchronizationContextProvider,
        IMessageReceiverSubservice messageReceiverSubservice,
        IMessageSenderSubservice messageSenderSubservice,
        IMessageCreationSubservice messageCreationSubservice,
        IMessageAutomaticCopySubservice messageAutomaticCopySubservice,
        IUserSessionManager userSessionManager,
        IMessageMarkerSubservice messageMarkerSubservice,
        IPlannedMessageDeletingSubservice plannedMessageDeletingSubservice,
        IMessageInformationNoteValidationSubservice messageInformationNoteValidationSubservice,
        IStorybookService storybookService,
        IMultiMissionService multiMissionService,
        IRelatedMessageService relatedMessageService)
    {
        _dataContextProvider = dataContextProvider;
        _messageSynchronizationContextProvider = messageSynchronizationContextProvider;
        _messageReceiverSubservice = messageReceiverSubservice;
        _messageSenderSubservice = messageSenderSubservice;
        _messageCreationSubservice = messageCreationSubservice;
        _messageAutomaticCopySubservice = messageAutomaticCopySubservice;
        _userSessionManager = userSessionManager;
        _messageMarkerSubservice = messageMarkerSubservice;
        _plannedMessageDeletingSubservice = plannedMessageDeletingSubservice;
        _messageInformationNoteValidationSubservice = messageInformationNoteValidationSubservice;
        _storybookService = storybookService;
        _multiMissionService = multiMissionService;
        _relatedMessageService = relatedMessageService;
    }

    /// <summary>
    /// Returns true exactly when the DTO is not flagged as a note. A null DTO throws rather than
    /// returning false.
    /// </summary>
    public bool CanBeApplied(AddMessageDto addMessageDto)
    {
        if (addMessageDto == null)
        {
            throw new ArgumentNullException(nameof(addMessageDto));
        }
        
        return !addMessageDto.IsNote;
    }

    /// <summary>
    /// Entry point. It verifies the caller may act under activeRoleId, then hands all creation work
    /// to AddNewMessage and returns that method's result.
    /// </summary>
    public async Task<AddMessageResultContract> AddMessage(AddMessageDto messageDto, Guid activeRoleId)
    {
        ArgumentNullException.ThrowIfNull(messageDto, nameof(messageDto));

        // Here the session is needed only for the HasActiveRole check.
        UserSessionContract currentUserSession = await _userSessionManager.GetCurrentUserSession();

        // The role check runs only when GetContext returns a context whose
        // IsHandlingSynchronizationEvent is false. If that flag is true, or no context is returned
        // (null is not equal to false), the message is added without the check.
        if ((_messageSynchronizationContextProvider.GetContext(createIfNecessary: false)?.IsHandlingSynchronizationEvent == false) && (!currentUserSession.HasActiveRole(activeRoleId)))
        {
            // Thrown before anything has been written, so there is no transaction to undo.
            throw new ForbiddenOperationException();
        }

        return await AddNewMessage(messageDto, activeRoleId);
    }

    /// <summary>
    /// All writes run inside one transaction. The using declaration disposes it when the method
    /// exits, and only the CommitAsync call near the end commits, so an exception thrown on the way
    /// leaves everything uncommitted.
    /// </summary>
    private async Task<AddMessageResultContract> AddNewMessage(AddMessageDto messageDto, Guid activeRoleId)
    {
        using IDbContextTransaction scope = _dataContextProvider.CreateTransactionScope();

        // Shared by every receiver message and CC note built from this DTO.
        Guid messageGroupKey = Guid.NewGuid();

        // When a planned message is replaced, it is deleted first. The attachments'
        // DocumentArchiveFileId values are passed as ids to skip, because the same attachments are
        // reused on the messages created below.
        if (messageDto.PlannedMessageId.HasValue)
        {
            await _plannedMessageDeletingSubservice.DeletePlannedMessage(new DeletePlannedMessageContract
            {
                RoleId = activeRoleId,
                MissionId = messageDto.MissionId,
                PlannedMessageId = messageDto.PlannedMessageId,
                IdsToSkipDeletionFromDocumentArchive = messageDto.Attachments.Select(x => x.DocumentArchiveFileId)
            });
        }
        
        // Creates one message per resolved receiver, and the returned ids follow the receiver
        // order.
        IEnumerable<Guid> createdMessagesIds = await CreateMessagesToReceivers(messageDto, messageGroupKey);
        // The first id stands for the whole addition: it is the parent of the CC notes, the target
        // of a simulation deployment and the Id returned. With no receivers in the DTO,
        // GetReceivers supplies one empty text receiver, so one message exists in that case. First
        // throws if the sequence is empty.
        Guid firstCreatedMessageId = createdMessagesIds.First();

        // Relations are added here for the receiver messages and, further down, separately for the
        // automatic copies. CC notes get no relation.
        if (messageDto.RelatedMessageId.HasValue)
        {
            await _relatedMessageService.AddRelations(messageDto.RelatedMessageId.Value, createdMessagesIds);
        }

        // Must run after the receiver messages exist, because each CC note uses
        // firstCreatedMessageId as its parent and for the information-note check. The ids it
        // returns are not used here.
        await CreateMessagesToCCReceivers(messageDto, firstCreatedMessageId, messageGroupKey);

        // Copies are derived from the receiver message ids only, so this call does not copy CC
        // notes.
        IEnumerable<Guid> createdAutomaticCopyIds = await CreateAutomaticCopies(createdMessagesIds);
        
        if (messageDto.RelatedMessageId.HasValue)
        {
            await _relatedMessageService.AddRelations(messageDto.RelatedMessageId.Value, createdAutomaticCopyIds);
        }

        // Stays null when the DTO carries no simulation deployment and is passed to the result
        // unchanged.
        SetSimulationMessageDateResultContract? simulationMessageDeploymentResult = null;
        if (messageDto.SimulationMessageDeployment != null)
        {
            // The deployment is tied to the first created message only, even when several receiver
            // messages were created.
            simulationMessageDeploymentResult = await _storybookService.DeployMessage(messageDto.SimulationMessageDeployment, firstCreatedMessageId);
        }
        
        // Reached only when every earlier step succeeded, since failures surface as exceptions.
        // That is why the result always reports Success as true.
        await scope.CommitAsync();

        return new AddMessageResultContract
        {
            Success = true,
            Id = firstCreatedMessageId,
            SimulationMessageDeploymentResult = simulationMessageDeploymentResult
        };
    }

    /// <summary>
    /// Builds and persists one message in the Message category for each receiver. The sender is
    /// resolved once and reused for all of them.
    /// </summary>
    private async Task<IEnumerable<Guid>> CreateMessagesToReceivers(AddMessageDto message, Guid messageGroupKey)
    {
        UserSessionContract currentUserSession = await _userSessionManager.GetCurrentUserSession();

        // Null when the DTO has no sender, in which case the messages are created with a null
        // Sender.
        MessageSenderDto? sender = await GetSender(message, currentUserSession);
        IEnumerable<MessageReceiverDto> receivers = await GetReceivers(message, currentUserSession);

        List<Guid> createdMessagesIds = new();
        
        foreach (MessageReceiverDto matchingReceiver in receivers)
        {
            // A mission receiver's own MissionId replaces the DTO mission, and the DTO mission is
            // then kept as RelatedMissionId. Other receivers use the DTO mission and get no
            // related mission. For example, DTO mission A with a mission receiver on mission B
            // gives MissionId B and RelatedMissionId A.
            MessageDto messageDto = new()
            {
                ShouldBeSent = message.ShouldBeSent,
                MessageGroupKey = messageGroupKey,

                Receiver = matchingReceiver,
                Sender = sender,

                Attachments = message.Attachments,
                Accuracy = message.Accuracy,
                DateReminder = message.AlarmAt,
                Direction = (MessageDirectionEnum?)message.Direction,
                MapAddress = message.MapAddress,
                MapLatitude = message.MapLatitude,
                MapLongitude = message.MapLongitude,
                MessageSubTypeId = message.MessageSubTypeId,
                MessageTypeId = message.MessageTypeId,
                MissionId = matchingReceiver is MissionMessageReceiverDto mmr ? mmr.MissionId : message.MissionId,
                RelatedMissionId = matchingReceiver is MissionMessageReceiverDto ? message.MissionId : null,
                Priority = (MessagePriorityEnum?)message.Priority,
                Status = message.Status,
                Text = message.Text,
                TransportWay = message.TransportWay,
                SimulationMessageDeployment = message.SimulationMessageDeployment,
                IsStorybookMessagePrint = message.IsStorybookMessagePrint
            };
            
            // Persists the message under MessageCategoryEnum.Message and returns its new id.
            Guid newMessageId = await _messageCreationSubservice.CreateMessage(MessageCategoryEnum.Message, messageDto);

            // Unlike CC notes, every receiver message gets a marker history entry, with a
            // notification.
            await _messageMarkerSubservice.AddMarkerHistoryEntryAsync(newMessageId, sendNotification: true);

            createdMessagesIds.Add(newMessageId);
        }

        return createdMessagesIds;
    }

    /// <summary>
    /// Creates information notes for CC receivers, each with the first receiver message as parent.
    /// Returns null, without reading the session, when CCReceivers is null or empty. Otherwise it
    /// returns the created note ids, which may be empty if every receiver is filtered out.
    /// </summary>
    private async Task<IEnumerable<Guid>?> CreateMessagesToCCReceivers(AddMessageDto message, Guid parentMessageId, Guid messageGroupKey)
    {
        if (message.CCReceivers == null || !message.CCReceivers.Any()) return null;

        UserSessionContract currentUserSession = await _userSessionManager.GetCurrentUserSession();

        // The sender is resolved again here from the same DTO and session, separately from the
        // sender used for the receiver messages.
        MessageSenderDto? sender = await GetSender(message, currentUserSession);
        IEnumerable<MessageReceiverDto> ccReceivers = await GetCCReceivers(message, currentUserSession);

        List<Guid> createdMessagesIds = new();

        foreach (MessageReceiverDto matchingReceiver in ccReceivers)
        {
            // Receivers that the validation subservice rejects for this parent get no note, and
            // the loop moves on.
            if (!_messageInformationNoteValidationSubservice.ShouldCreateInformationNote(parentMessageId, matchingReceiver)) continue;

            // Built the same way as a receiver message, except that RelatedMissionId and
            // SimulationMessageDeployment are not set and ParentMessageId links the note to the
            // first receiver message.
            MessageDto messageDto = new()
            {
                ShouldBeSent = message.ShouldBeSent,
                MessageGroupKey = messageGroupKey,

                Receiver = matchingReceiver,
                Sender = sender,

                Attachments = message.Attachments,
                Accuracy = message.Accuracy,
                DateReminder = message.AlarmAt,
                Direction = (MessageDirectionEnum?)message.Direction,
                MapAddress = message.MapAddress,
                MapLatitude = message.MapLatitude,
                MapLongitude = message.MapLongitude,
                MessageSubTypeId = message.MessageSubTypeId,
                MessageTypeId = message.MessageTypeId,
                MissionId = matchingReceiver is MissionMessageReceiverDto mmr ? mmr.MissionId : message.MissionId,
                Priority = (MessagePriorityEnum?)message.Priority,
                Status = message.Status,
                Text = message.Text,
                TransportWay = message.TransportWay,

                ParentMessageId = parentMessageId,
                IsStorybookMessagePrint = message.IsStorybookMessagePrint
            };

            // Stored under MessageCategoryEnum.InformationNote, and no marker history entry is
            // added for it.
            createdMessagesIds.Add(await _messageCreationSubservice.CreateMessage(MessageCategoryEnum.InformationNote, messageDto));
        }

        return createdMessagesIds;
    }

    /// <summary>
    /// Returns null when the DTO has no sender. Otherwise it creates a sender from the DTO fields
    /// plus the session's department station, then may prefix its text with the mission name.
    /// </summary>
    private async Task<MessageSenderDto?> GetSender(AddMessageDto messageDto, UserSessionContract currentUserSession)
    {
        if (messageDto.Sender == null) return null;

        // DepartmentId always comes from the current session, never from the DTO sender.
        CreateMessageSenderDto createSenderDto = new()
        {
            RoleId = messageDto.Sender.RoleId,
            OrganogramAreaId = messageDto.Sender.OrganogramAreaId,
            Text = messageDto.Sender.Text,
            MissionResourceId = messageDto.Sender.MissionResourceId,
            DepartmentId = currentUserSession.DepartmentStationId
        };

        MessageSenderDto sender = await _messageSenderSubservice.CreateMessageSender(createSenderDto);

        // Prefix sender text with mission name, if any receiver belongs to a mission different from the message's mission.
        bool senderHasDifferentMission = messageDto.Receivers != null && messageDto.Receivers.Any(n => n.MissionId.HasValue && n.MissionId != messageDto.MissionId);
        // For example, a message on mission M1 with a receiver on mission M2 gets sender text
        // "M1's name - original text" and sender MissionId M1. Receivers without a MissionId never
        // trigger this.
        if (senderHasDifferentMission)
        {
            string missionText = await _multiMissionService.GetMissionName(missionId: messageDto.MissionId, showAlarmKeyword: false);
            sender.Text = $"{missionText} - {sender.Text}";

            sender.MissionId = messageDto.MissionId;
        }

        return sender;
    }

    /// <summary>
    /// Expands each DTO receiver into the matching receivers returned by the receiver subservice
    /// and concatenates the results in input order. With no DTO receivers, it returns a single
    /// empty text receiver so that exactly one message is created.
    /// </summary>
    private async Task<IEnumerable<MessageReceiverDto>> GetReceivers(AddMessageDto messageDto, UserSessionContract currentUserSession)
    {
        if (messageDto.Receivers == null || !messageDto.Receivers.Any())
        {
            return new[] { TextMessageReceiverDto.CreateEmpty() };
        }

        List<MessageReceiverDto> receivers = new();

        foreach (AddMessageReceiverDto receiver in messageDto.Receivers)
        {
            // A receiver without its own DepartmentId falls back to the session's department
            // station. SenderDepartmentId is passed through unchanged.
            CreateMessageReceiversDto createMessageReceiversDto = new()
            {
                OrganogramAreaId = receiver.OrganogramAreaId,
                ReceiverGroupId = receiver.ReceiverGroupId,
                RoleId = receiver.RoleId,
                Text = receiver.Text,
                MissionId = receiver.MissionId,
                MissionResourceId = receiver.MissionResourceId,
                DepartmentId = receiver.DepartmentId ?? currentUserSession.DepartmentStationId,
                SenderDepartmentId = receiver.SenderDepartmentId
            };

            // One DTO entry may match zero, one or many receivers. Results are appended without
            // removing duplicates across entries.
            receivers.AddRange(await _messageReceiverSubservice.CreateMatchingMessageReceivers(createMessageReceiversDto));
        }

        return receivers;
    }

    /// <summary>
    /// Works like GetReceivers, but flags each request with IsCC and passes no organogram area,
    /// mission resource or sender department. It needs a non-null CCReceivers, which
    /// CreateMessagesToCCReceivers checks before calling it.
    /// </summary>
    private async Task<IEnumerable<MessageReceiverDto>> GetCCReceivers(AddMessageDto messageDto, UserSessionContract currentUserSession)
    {
        List<MessageReceiverDto> ccReceivers = new();

        foreach (AddMessageReceiverDto ccReceiver in messageDto.CCReceivers)
        {
            CreateMessageReceiversDto createMessageReceiversDto = new()
            {
                ReceiverGroupId = ccReceiver.ReceiverGroupId,
                RoleId = ccReceiver.RoleId,
                Text = ccReceiver.Text,
                MissionId = ccReceiver.MissionId,
                DepartmentId = ccReceiver.DepartmentId ?? currentUserSession.DepartmentStationId,
                IsCC = true
            };

            ccReceivers.AddRange(await _messageReceiverSubservice.CreateMatchingMessageReceivers(createMessageReceiversDto));
        }

        return ccReceivers;
    }
    
    /// <summary>
    /// Returns the ids of the copies made for the given receiver messages, which AddNewMessage then
    /// links to the related message when one is set.
    /// </summary>
    private async Task<IEnumerable<Guid>> CreateAutomaticCopies(IEnumerable<Guid> messageIds)
    {
        return await _messageAutomaticCopySubservice.CreateAutomaticMessageCopies(messageIds);
    }
}
