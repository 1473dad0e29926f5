/*
 * Adds note messages. It checks the caller's role and that the planned time is not later than the
 * mission's calculated current time. Then, in one transaction, it creates one note per matched
 * receiver, links the notes to a related message, makes automatic copies and optionally deploys a
 * simulation message. Control runs AddMessage, then AddNewNote, then CreateMessagesToReceivers,
 * then CreateMessage, and each new id is collected into a list whose first entry becomes the
 * returned id. All notes from one call share a freshly generated group key and a single sender
 * record.
 */
using Common;
using Common.Enums.EntityEnums;
using Common.Exceptions;
using DomainModel;
using DomainServices.Contracts.Messages;
using DomainServices.Contracts.Security;
using DomainServices.Contracts.Simulation.Scheduler;
using DomainServices.Dto.Messages;
using DomainServices.Dto.Messages.Process;
using DomainServices.Dto.Messages.Receivers;
using DomainServices.Interfaces.Messages;
using DomainServices.Interfaces.Messages.Internal;
using DomainServices.Interfaces.Messages.Internal.MessageAddingStrategies;
using DomainServices.Interfaces.Simulation;
using DomainServices.Interfaces.Synchronization.Messages;
using DomainServices.Security.Sessions;
using Framework.DataAccess.DataContext;
using Microsoft.EntityFrameworkCore.Storage;
namespace DomainServices.Services.Messages.Internal.MessageCreationStrategies;

internal class NoteMessageAddingStrategy(
    IDataContextProvider<DataEntitiesContext> dataContextProvider,
    IMessageSynchronizationContextProvider messageSynchronizationContextProvider,
    IMessageCreationSubservice messageCreationSubservice,
    IMessageAutomaticCopySubservice messageAutomaticCopySubservice,
    IUserSessionManager userSessionManager,
    IMessageReceiverSubservice messageReceiverSubservice,
    IMessageSenderSubservice messageSenderSubservice,
    IMessageMarkerSubservice messageMarkerSubservice,
    IStorybookService storybookService,
    IMessageDateTimeProvider messageDateTimeProvider,
    IRelatedMessageService relatedMessageService) : IMessageAddingStrategy
{
    /// <summary>
    /// A null request throws instead of returning false; otherwise selection rests only on IsNote,
    /// so a request with IsNote false is not handled by this strategy.
    /// </summary>
    public bool CanBeApplied(AddMessageDto addMessageDto)
    {
        if (addMessageDto == null) throw new ArgumentNullException(nameof(addMessageDto));
        return addMessageDto.IsNote;
    }

    public async Task<AddMessageResultContract> AddMessage(AddMessageDto messageDto, Guid activeRoleId)
    {
        if (messageDto == null) throw new ArgumentNullException(nameof(messageDto));

        var currentUserSession = await userSessionManager.GetCurrentUserSession();
        // The role check runs unless the context is non-null and handling a synchronization
        // event. A null context makes the first operand true, so the role check is made.
        if (messageSynchronizationContextProvider.GetContext(false)?.IsHandlingSynchronizationEvent != true
        && !currentUserSession.HasActiveRole(activeRoleId))
        {
            throw new ForbiddenOperationException();
        }

        // The comparison uses the mission-specific time from messageDateTimeProvider, not the
        // system clock; a PlannedAt equal to that time passes, and only a strictly later one is
        // rejected.
        var utcNow = await messageDateTimeProvider.GetCalculatedUtcNow(messageDto.MissionId);
        if (messageDto.PlannedAt > utcNow)
        {
            throw new ValidationErrorException(new ValidationError()
            {
                ClientMessage = new TranslatedClientMessage("MessageForm_NotePlannedDateCannotBeInTheFuture")
            });
        }

        return await AddNewNote(messageDto);
    }

    private async Task<AddMessageResultContract> AddNewNote(AddMessageDto messageDto)
    {
        // The scope covers creation, relations, copies and deployment, so if any of these throws,
        // CommitAsync below is never reached.
        using var scope = dataContextProvider.CreateTransactionScope();
        var createdMessagesIds = await CreateMessagesToReceivers(messageDto);
        // If every requested receiver matches nothing, the list is empty and First throws
        // InvalidOperationException; the no-receivers branch always yields exactly one id.
        var firstCreatedMessageId = createdMessagesIds.First();

        if (messageDto.RelatedMessageId.HasValue)
        {
            // Every created id is related to the given message, not only the first one.
            await relatedMessageService.AddRelations(messageDto.RelatedMessageId.Value,
                createdMessagesIds);
        }

        await CreateAutomaticCopies(createdMessagesIds);

        // Stays null when no deployment is requested, and the result then carries that null.
        SetSimulationMessageDateResultContract simulationMessageDeploymentResult = null;
        if (messageDto.SimulationMessageDeployment != null)
        {
            // Deployment is tied only to the first created note, so with three receivers only the
            // first note's id is passed to the storybook service.
            simulationMessageDeploymentResult = await storybookService
                .DeployMessage(messageDto.SimulationMessageDeployment, firstCreatedMessageId);
        }

        await scope.CommitAsync();

        return new AddMessageResultContract
        {
            Success = true,
            Id = firstCreatedMessageId,
            SimulationMessageDeploymentResult = simulationMessageDeploymentResult
        };
    }

    private async Task<IEnumerable<Guid>> CreateMessagesToReceivers(AddMessageDto message)
    {
        // One key per call groups all the notes fanned out to different receivers of the same
        // request.
        var messageGroupKey = Guid.NewGuid();

        var currentUserSession = await userSessionManager.GetCurrentUserSession();
        // The sender is created once and shared by every note; its DepartmentId always comes from
        // the session, unlike receivers, which may bring their own.
        var messageSenderDto = message.Sender != null ? await messageSenderSubservice
            .CreateMessageSender(new CreateMessageSenderDto
            {
                RoleId = message.Sender.RoleId,
                OrganogramAreaId = message.Sender.OrganogramAreaId,
                Text = message.Sender.Text,
                MissionResourceId = message.Sender.MissionResourceId,
                DepartmentId = currentUserSession.DepartmentStationId
            })
        : null;

        var sender = messageSenderDto;
        var createdMessagesIds = new List<Guid>();
        // With no receivers given, exactly one note is created with a null receiver.
        if (message.Receivers.Any())
        {
            foreach (var receiver in message.Receivers)
            {
                // The receiver's own DepartmentId wins, and the session's department station fills
                // in only when it is null.
                var createMe = new CreateMessageReceiversDto
                {
                    OrganogramAreaId = receiver.OrganogramAreaId,
                    ReceiverGroupId = receiver.ReceiverGroupId,
                    RoleId = receiver.RoleId,
                    Text = receiver.Text,
                    MissionResourceId = receiver.MissionResourceId,
                    DepartmentId = receiver.DepartmentId ?? currentUserSession.DepartmentStationId
                };

                // One requested receiver can yield zero, one or several matching receivers, each
                // getting its own note. For example, two receivers matching three and one produce
                // four ids.
                var matchingMessageReceivers =
                    await messageReceiverSubservice.CreateMatchingMessageReceivers(createMe);

                foreach (var matchingReceiver in matchingMessageReceivers)
                {
                    createdMessagesIds.Add(await CreateMessage(message, messageGroupKey,
                        sender, matchingReceiver));
                }
            }
        }
        else
        {
            createdMessagesIds.Add(
               await CreateMessage(message, messageGroupKey, sender, null));
        }

        return createdMessagesIds;
    }

    private async Task<Guid> CreateMessage(AddMessageDto message,
        Guid messageGroupKey,
        MessageSenderDto sender,
        MessageReceiverDto receiver)
    {
        // The same request fields go into every note of the call; only the receiver differs, and
        // AlarmAt is stored as DateReminder.
        var messageDto = new MessageDto
        {
            ShouldBeSent = message.ShouldBeSent,
            MessageGroupKey = messageGroupKey,
            Receiver = receiver,
            Sender = sender,
            Attachments = message.Attachments,
            Accuracy = message.Accuracy,
            DateReminder = message.AlarmAt,
            Direction = message.Direction,
            MapAddress = message.MapAddress,
            MapLatitude = message.MapLatitude,
            MapLongitude = message.MapLongitude,
            MessageSubTypeId = message.MessageSubTypeId,
            MessageTypeId = message.MessageTypeId,
            MissionId = message.MissionId,
            Priority = message.Priority,
            Status = message.Status,
            Text = message.Text,
            TransportWay = message.TransportWay,
            SimulationMessageDeployment = message.SimulationMessageDeployment,
            IsStorybookMessagePrint = message.IsStorybookMessagePrint,
        };

        // The category is fixed to Note whatever MessageTypeId the request carries.
        var newMessageId = await messageCreationSubservice.CreateMessage(MessageCategoryEnum.Note,
            messageDto);
        // A marker history entry is written for each new note inside the same transaction, so it
        // is committed together with the note.
        await messageMarkerSubservice.AddMarkerHistoryEntryAsync(newMessageId, true);
        return newMessageId;
    }

    private async Task CreateAutomaticCopies(IEnumerable<Guid> messageIds)
    {
        // Copies are requested for all created ids in one call, after the relations have been
        // added.
        await messageAutomaticCopySubservice.CreateAutomaticMessageCopies(messageIds);
    }
}
