/*
 * Changes a message's processing status to InProcess or Completed and records a follow-up note
 * message, all inside one transaction. ChangeProcessingStatus validates the contract, opens shared
 * synchronization and data-context scopes and a transaction, and loads the message. It then checks
 * the category and the status transition. When both checks pass, UpdateMessage assigns a mission
 * if needed, sets the new status and writes history, synchronization and change records.
 * CreateProcessingMessage then builds a reply note with sender and receiver swapped, adding
 * attachments from GetAttachments. After commit, a MediatR notification is published only for an
 * applied change, a synchronization event is published, and the contract's assignment data is
 * cleared.
 */
using System.ComponentModel.DataAnnotations;
using ByteSizeLib;
using Common.Enums;
using Common.Enums.EntityEnums;
using DomainModel;
using DomainModel.ChangeEvents;
using DomainModel.Entitites.Messages;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Messages;
using DomainServices.Dto.Messages;
using DomainServices.Dto.Messages.Process;
using DomainServices.Dto.Messages.Receivers;
using DomainServices.Interfaces.Attachments;
using DomainServices.Interfaces.Localization;
using DomainServices.Interfaces.Messages;
using DomainServices.Interfaces.Messages.Internal;
using DomainServices.Interfaces.Synchronization.Messages;
using DomainServices.Notifications.Messages;
using DomainServices.Security.Sessions;
using Framework.DataAccess.DataContext;
using Framework.DataAccess.DataContext.Repositories;
using MediatR;
using Microsoft.EntityFrameworkCore;
using System.Text;

namespace DomainServices.Services.Messages;

/// <summary>
/// No fields are declared; data passed between steps travels through the synchronization context,
/// the operation context and the mutable contract object itself.
/// </summary>
public class MessageProcessingService(
    IDataContextProvider<DataEntitiesContext> dataContextProvider,
    IRepository<Message> messageRepository,
    IMessageCreationSubservice messageCreationSubservice,
    IMessageAutomaticCopySubservice messageAutomaticCopySubservice,
    IMessageReceiverSubservice messageReceiverSubservice,
    IMessageSenderSubservice messageSenderSubservice,
    IUserSessionManager userSessionManager,
    IMessageProcessingValidationSubservice messageProcessingValidationSubservice,
    IMediator mediator,
    IMessageOperationContext messageOperationContext,
    IAssignMessageToMissionService assignMessageToMissionService,
    IMessageHistoryAddingSubservice messageHistoryAddingSubservice,
    IMessageSynchronizationSubservice messageSynchronizationSubservice,
    IMessageSynchronizationContextProvider messageSynchronizationContextProvider,
    IAssignMessageToMissionSynchronizationContractProcessor assignMessageToMissionSynchronizationContractProcessor,
    IMessageDateTimeProvider messageDateTimeProvider,
    IMessageViewStatusChangingService messageViewStatusChanging,
    IMessageOperatingUserProvider messageOperatingUserProvider,
    IMessageAttachmentSubservice messageAttachmentSubservice,
    IAttachmentValidationService attachmentValidationService,
    ILocalizationProvider localizationProvider)
    : IMessageProcessingService
{
    /// <summary>
    /// Every normal return reports success. Outside the email path a failed check throws. On the
    /// email path a failed check is skipped silently, and the note, view marking and
    /// synchronization event still happen.
    /// </summary>
    public async Task<OperationResultContract> ChangeProcessingStatus(
        MessageStatusProcessingContract messageStatusProcessingContract)
    {
        if (messageStatusProcessingContract is null)
        {
            throw new ArgumentNullException(nameof(messageStatusProcessingContract));
        }
        // Data-annotation validation throws ValidationException before any scope or transaction is
        // opened, so an invalid contract leaves no trace.
        Validator.ValidateObject(
            messageStatusProcessingContract,
            new ValidationContext(messageStatusProcessingContract));

        // UpdateMessage reads the synchronization context through GetContext while this scope is
        // alive. The using declarations dispose the transaction, data scope and synchronization
        // scope in reverse order.
        using var messageSynchronizationContextScope = messageSynchronizationContextProvider
            .CreateSharedScope();

        using var dataContextScope = dataContextProvider.CreateSharedDataContextScope();
        // Nothing here is committed until CommitAsync; an exception at any earlier step leaves the
        // transaction uncommitted when it is disposed.
        await using var transaction = dataContextProvider.CreateTransactionScope();

        // Assignment data already carried by the contract is processed before the message is
        // loaded, within the same transaction.
        if(messageStatusProcessingContract.AssignMessageToMissionSynchronizationData is not null)
        {
            await assignMessageToMissionSynchronizationContractProcessor
                .Process(messageStatusProcessingContract.AssignMessageToMissionSynchronizationData);
        }

        var message = await messageRepository.GetSingleByIdAsync(messageStatusProcessingContract.MessageId);

        var validationResult = messageProcessingValidationSubservice.ValidateMessageCategory(message.Category);

        // For a message that arrived by email and is still in ToSend, the
        // transition is validated as if it started from Open, so the email path is not rejected
        // just because GP registration has not happened yet.
        var transitionValidation = messageProcessingValidationSubservice.ValidateStatusTransition(
            messageStatusProcessingContract.IsExecutedAsResultOfReceivingEmail && message.Status == MessageStatusEnum.ToSend
                    ? (MessageProcessingStatusEnum)MessageStatusEnum.Open
                    : (MessageProcessingStatusEnum)message.Status,
            messageStatusProcessingContract.MessageProcessingStatus);

        // Both checks must pass before the entity is touched; a category failure blocks even a
        // permitted transition.
        if (validationResult.Success && transitionValidation.Success)
        {
            message = await UpdateMessage(message, messageStatusProcessingContract);
        }
        else
        {
            // The exception text is the message of the first failing check, and a category failure
            // is reported ahead of a transition failure because of the array order.
            if (!messageStatusProcessingContract.IsExecutedAsResultOfReceivingEmail)
            {
                // Ak pri spracovaní emailových správ nastane chyba (napríklad stav správy sa nenachádza v žiadnom stave), nebudeme pozastavovať prebiehajúcu _transakciu, nakoľko by sa vyhodili informácie do hlavnej služby.
                throw new InvalidOperationException(new[] { validationResult, transitionValidation }
                    .Where(x => !x.Success)
                    .Select(x => x.Message)
                    .FirstOrDefault());
            }
        }

        if (messageStatusProcessingContract.IsExecutedAsResultOfReceivingEmail)
        {
            // Ak ide o uzatvorenie správy, ktorá prišla emailom, tak môžeme správu rovno aj označiť ako videnú.
            await messageViewStatusChanging.MessageViewed(new MessageViewedContract
            {
                IsExecutedAsResultOfReceivingEmail = messageStatusProcessingContract.IsExecutedAsResultOfReceivingEmail,
                MessageId = messageStatusProcessingContract.MessageId,
                RoleId = messageStatusProcessingContract.RoleId
            });
        }

        // The note is created even when the email path skipped UpdateMessage because a check
        // failed.
        await CreateProcessingMessage(messageStatusProcessingContract);

        await transaction.CommitAsync();
        // The notification goes out only after commit and only when UpdateMessage actually ran, so
        // subscribers never see an uncommitted or rejected change.
        if (validationResult.Success && transitionValidation.Success)
        {
            await mediator.Publish(
                new MessageProcessingStatusChanged
                {
                    MessageId = message.Id,
                    MessageCategory = message.Category,
                    NewStatus = messageStatusProcessingContract.MessageProcessingStatus
                });
        }

        // The contract still holds any assignment data set by UpdateMessage at this point, so the
        // event can include it; the clearing below happens only afterwards.
        await messageSynchronizationSubservice.PublishChangeProcessingStatusEvent(messageStatusProcessingContract);

        messageStatusProcessingContract.AssignMessageToMissionSynchronizationData = null;

        return new OperationResultContract(true);
    }

    private async Task<Message> UpdateMessage(Message message,
        MessageStatusProcessingContract messageStatusProcessingContract)
    {
        // Only a message without a mission is assigned. The assignment contract is stored on the
        // input contract so the later synchronization event carries it.
        if (message.MissionId == null)
        {
            var assignMessageToMissionResult = await assignMessageToMissionService.Assign(message,
                messageStatusProcessingContract.MissionId);
            message = assignMessageToMissionResult.Message;
            messageStatusProcessingContract.AssignMessageToMissionSynchronizationData =
                assignMessageToMissionResult.Contract;
        }

        // The cast converts by underlying enum value, so each processing status must share its
        // numeric value with the matching message status.
        message.Status = (MessageStatusEnum)messageStatusProcessingContract.MessageProcessingStatus;

        if (messageStatusProcessingContract.MessageProcessingStatus == MessageProcessingStatusEnum.Completed)
        {
            // This runs after the assignment step, so the completion time is calculated using the
            // newly assigned mission when there was none before.
            message.DateCompleted = await messageDateTimeProvider.GetCalculatedUtcNow(message.MissionId);
        }

        // The returned instance is kept, because the template step may return a different message
        // object than the one passed in.
        message = messageSynchronizationContextProvider.GetContext()
            .ApplyTemplateIfNecessary(message);

        await messageRepository.UpdateAsync(message);

        // Zapíš do histórie.
        var messageOperatingUser = await messageOperatingUserProvider.Get();
        // History records the status as it stands after the update, with the user from the
        // operating-user provider.
        await messageHistoryAddingSubservice.Add(message.Id,
            message.Status,
            message.ViewStatus,
            messageOperatingUser);

        messageSynchronizationContextProvider.GetContext()
            .AddModificationInformation(
                message.Id,
                message.DateModified,
                typeof(Message),
                message.SiteId,
                message.MissionId);

        messageOperationContext.Add(new MissionMessageChangeInfoEvent(
            message.Id, message, ActionTypeEnum.Update, MessageChangeTypeEnum.Processing, null));

        return message;
    }

    /// <summary>
    /// Returns the id of the created note. A status other than InProcess or Completed throws here,
    /// before the commit in the caller.
    /// </summary>
    private async Task<AddOperationResultContract> CreateProcessingMessage(
        MessageStatusProcessingContract changeMessageStatusContract)
    {
        // The message is loaded again with Sender and Receiver included, because the entity from
        // ChangeProcessingStatus does not load them. A message without a sender or receiver leaves
        // the matching original sender or receiver text empty.
        var message = await messageRepository.GetAll().Include(m => m.Sender).Include(m => m.Receiver)
            .SingleOrDefaultAsync(a => a.Id.Equals(changeMessageStatusContract.MessageId));

        var receiver = message.Receiver;

        var currentUserSession = await userSessionManager.GetCurrentUserSession();

        // The note replies to the original sender. If that sender has no department, the current
        // session's department is used instead.
        var receiversDtos = await messageReceiverSubservice.CreateMatchingMessageReceivers(new CreateMessageReceiversDto
        {
            MissionId = message.Sender?.MissionId,
            OrganogramAreaId = message.Sender?.OrganogramAreaId,
            RoleId = message.Sender?.RoleId,
            Text = message.Sender?.Text,
            MissionResourceId = message.Sender?.MissionResourceId,
            DepartmentId = message.Sender?.DepartmentStationId ?? currentUserSession.DepartmentStationId
        });

        // The note's sender is built from the original receiver. On the email path, the text is
        // the email sender instead of the receiver's text.
        var createMessageSenderDto = new CreateMessageSenderDto
        {
            RoleId = changeMessageStatusContract.RoleId,
            OrganogramAreaId = receiver?.OrganogramAreaId,
            Text = changeMessageStatusContract.IsExecutedAsResultOfReceivingEmail ? changeMessageStatusContract.EmailSender : receiver?.Text,
            MissionResourceId = receiver?.MissionResourceId,
            DepartmentId = receiver?.DepartmentStationId ?? currentUserSession.DepartmentStationId,
            MissionId = message.MissionId,
        };

        // NOTE: Zistí, či správa je naozaj možné priradiť k zákroku (napr. môže to byť aj iný typ entity)
        var newMissionId = message.RelatedMissionId ?? message.MissionId;

        // The sender mission is cleared when it equals the note's own mission. For example, with
        // MissionId 7 and no RelatedMissionId, newMissionId is 7 and the sender gets null. With
        // RelatedMissionId 9 instead, the note goes under 9 and the sender keeps 7.
        if (createMessageSenderDto.MissionId == newMissionId)
        {
            createMessageSenderDto.MissionId = null;
        }

        var senderDto = await messageSenderSubservice.CreateMessageSender(createMessageSenderDto);

        // The note's MissionId and RelatedMissionId swap roles relative to the original message,
        // and the original's sender, receiver, date, category and text are copied for display.
        var messageDto = new MessageDto
        {
            Text = changeMessageStatusContract.MessageProcessingText,
            ParentMessageId = changeMessageStatusContract.MessageId,
            MissionId = newMissionId,
            RelatedMissionId = message.MissionId,
            Receiver = receiversDtos.Single(),
            Sender = senderDto,
            TransportWay = message.TransportWay,
            Status = MessageStatusEnum.Open,
            Priority = message.Priority,
            MessageGroupKey = message.MessageGroupKey,
            Attachments = await GetAttachments(changeMessageStatusContract.Attachments),
            OriginalMessageSender = message.Sender?.Text,
            OriginalMessageReceiver = message.Receiver?.Text,
            OriginalMessageDateCreated = message.DateCreated,
            OriginalMessageCategory = message.Category.ToString(),
            OriginalMessageText = message.Text,
        };

        var createdMessageId = changeMessageStatusContract.MessageProcessingStatus switch
        {
            MessageProcessingStatusEnum.InProcess => await messageCreationSubservice.CreateMessage(
                MessageCategoryEnum.ProcessingNote, messageDto),
            MessageProcessingStatusEnum.Completed => await messageCreationSubservice.CreateMessage(
                MessageCategoryEnum.CompletionNote, messageDto),
            _ => throw new NotSupportedException("No processing message defined for selected message processing status.")
        };

        // Automatic copies are created for the new note within the still-open transaction.
        await messageAutomaticCopySubservice.CreateAutomaticMessageCopies([createdMessageId]);

        return new AddOperationResultContract(createdMessageId, true);
    }

    private async Task<List<MessageAttachmentDto>> GetAttachments(List<FormFileContract>? contractAttachments)
    {
        // A null list yields no attachments. An empty list also yields none, because the loop does
        // nothing and the counts match, so no information file is added.
        if (contractAttachments is null)
            return new List<MessageAttachmentDto>();

        var attachments = new List<MessageAttachmentDto>();
        var namesOfSavedAttachments = new List<string>();

        // Only the files the validation service accepts under the message size limit are uploaded;
        // the rest are reported below.
        var acceptedAttachments = await attachmentValidationService.TakeWhileMaximumSizeNotExceeded(
            contractAttachments, AttachmentOwnerEnum.Message);

        foreach (var attachment in acceptedAttachments)
        {
            var dto = new MessageUploadedAttachmentDto
            {
                Name = attachment.FileName,
                FileStream = new MemoryStream(attachment.Data),
                MimeType = attachment.ContentType
            };

            attachments.Add(await messageAttachmentSubservice.CreateUploadedAttachment(dto));
            namesOfSavedAttachments.Add(attachment.FileName);
        }

        // Despite its name, this is a flag that is true when fewer files were saved than
        // submitted. For example, with 3 submitted and 2 accepted, an INFORMATION.txt attachment
        // is appended.
        var notSavedAttachmentsCount = attachments.Count() != contractAttachments.Count;

        if (notSavedAttachmentsCount)
        {
            var totalLimit = await attachmentValidationService.GetTotalLimit(AttachmentOwnerEnum.Message);

            // Skipped files are found by file name, so a rejected file sharing a name with a saved
            // one is not listed.
            var namesOfSkippedAttachments = contractAttachments
                .Select(x => x.FileName)
                .Where(x => !namesOfSavedAttachments.Contains(x));

            // The limit is rounded to whole megabytes for the placeholder; a limit of 24.6 MB
            // appears as 25.
            var text = localizationProvider
                .GetLocalizedValue("ExternalMessage_MaximumSumOfAttachmentSizesExceededError")
                .Replace("{{totalSizeLimitInMegabytes}}", ((int)Math.Round(totalLimit.MegaBytes)).ToString());
            var textWithSkippedAttachmentNames = text + " " + string.Join(", ", namesOfSkippedAttachments);

            // The information text is encoded as UTF-8 so localized characters and file names
            // survive in the plain-text attachment.
            var utf8 = new UTF8Encoding();

            attachments.Add(await messageAttachmentSubservice.CreateUploadedAttachment(
                new MessageUploadedAttachmentDto
                {
                    Name = "INFORMATION.txt",
                    FileStream = new MemoryStream(utf8.GetBytes(textWithSkippedAttachmentNames)),
                    MimeType = "text/plain"
                }));
        }

        return attachments;
    }
}
