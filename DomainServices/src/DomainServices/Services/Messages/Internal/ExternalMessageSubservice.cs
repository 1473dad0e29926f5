/*
 * Stores an incoming external message as one main message plus one copy per CC receiver, all
 * inside a single transaction scope. Attachments are prepared first, limited to what the total
 * size allowance accepts. When some are dropped, an INFORMATION.txt attachment is added that names
 * the skipped files. The main message is created next, and its id becomes the parent of every CC
 * copy. All copies share one group key, the same attachment list, and the external id taken from
 * the metadata. The work commits only if every step succeeds.
 */
using DomainModel;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Messages;
using DomainServices.Dto.Messages;
using DomainServices.Dto.Messages.Process;
using DomainServices.Dto.Messages.Receivers;
using DomainServices.Interfaces.Attachments;
using DomainServices.Interfaces.Localization;
using DomainServices.Interfaces.Messages.Internal;
using Framework.DataAccess.DataContext;
using Microsoft.EntityFrameworkCore.Storage;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace DomainServices.Services.Messages.Internal
{
    internal class ExternalMessageSubservice : IExternalMessageSubservice
    {
        private readonly IDataContextProvider<DataEntitiesContext> dataContextProvider;
        private readonly IMessageCreationSubservice messageCreationSubservice;
        private readonly IMessageAttachmentSubservice messageAttachmentSubservice;
        private readonly IAttachmentValidationService attachmentValidationService;
        private readonly ILocalizationProvider localizationProvider;

        public ExternalMessageSubservice(
            IDataContextProvider<DataEntitiesContext> dataContextProvider,
            IMessageCreationSubservice messageCreationSubservice,
            IMessageAttachmentSubservice messageAttachmentSubservice,
            IAttachmentValidationService attachmentValidationService,
            ILocalizationProvider localizationProvider)
        {
            this.dataContextProvider = dataContextProvider;
            this.messageCreationSubservice = messageCreationSubservice;
            this.messageAttachmentSubservice = messageAttachmentSubservice;
            this.attachmentValidationService = attachmentValidationService;
            this.localizationProvider = localizationProvider;
        }

        public async Task AddExternalMessage(AddExternalMessageContract contract)
        {
            // Checked before any transaction scope is opened.
            if (contract == null)
                throw new ArgumentNullException(nameof(contract));

            // The scope is disposed when the method exits. Only reaching CommitAsync commits, so
            // attachment and message creation are discarded together on any exception.
            await using var scope = dataContextProvider.CreateTransactionScope();

            // One fresh key links the main message and all CC copies as a group.
            var messageGroupKey = Guid.NewGuid();

            // Built once, and the same list is passed to every message rather than uploaded per
            // receiver.
            var attachments = await GetAttachments(contract);

            // Must come before the CC copies, because they need this id as ParentMessageId. The
            // ids returned for the CC copies are not used.
            var parentMessageId = await CreateMessageToReceiver(contract, messageGroupKey, attachments);

            await CreateMessagesToCCReceivers(contract, parentMessageId, messageGroupKey, attachments);

            await scope.CommitAsync();
        }

        private async Task<Guid> CreateMessageToReceiver(
            AddExternalMessageContract contract,
            Guid messageGroupKey,
            List<MessageAttachmentDto> attachments
            )
        {
            var sender = new MessageSenderDto { Text = contract.Sender };
            // A null DepartmentReceiverId gives a plain text receiver. Otherwise a department
            // receiver carries both the id and the receiver text. The false argument marks it as
            // the main receiver, whereas CC receivers pass true.
            MessageReceiverDto receiver = contract.DepartmentReceiverId == null
                ? new TextMessageReceiverDto(contract.Receiver, false)
                : new DepartmentMessageReceiverDto(contract.DepartmentReceiverId.Value, contract.Receiver, false);
            var messageDto = new MessageDto
            {
                MessageGroupKey = messageGroupKey,
                Sender = sender,
                Receiver = receiver,
                Priority = contract.Priority,
                Text = contract.Text,
                Attachments = attachments,
                ExternalId = contract.Metadata?.MessageId,
            };
            return await messageCreationSubservice.CreateMessage(
                global::Common.Enums.EntityEnums.MessageCategoryEnum.ExternalMessage, messageDto);
        }

        private async Task<IEnumerable<Guid>> CreateMessagesToCCReceivers(
            AddExternalMessageContract contract,
            Guid parentMessageId,
            Guid messageGroupKey,
            List<MessageAttachmentDto> attachments
            )
        {
            var sender = new MessageSenderDto { Text = contract.Sender };
            // Each CC name becomes a text receiver flagged true. An empty list creates no copies.
            var ccReceivers = contract?.CCReceivers.Select(x => new TextMessageReceiverDto(x, true));
            var result = new List<Guid>();

            foreach (var ccReceiver in ccReceivers)
            {
                var messageDto = new MessageDto
                {
                    MessageGroupKey = messageGroupKey,
                    Sender = sender,
                    Receiver = ccReceiver,
                    Priority = contract.Priority,
                    Text = contract.Text,
                    ParentMessageId = parentMessageId,
                    Attachments = attachments,
                    ExternalId = contract.Metadata?.MessageId,
                };
                // Copies are created sequentially, each as a child of the main message.
                result.Add(await messageCreationSubservice.CreateMessage(
                    global::Common.Enums.EntityEnums.MessageCategoryEnum.ExternalMessage, messageDto));
            }

            return result;
        }

        private async Task<List<MessageAttachmentDto>> GetAttachments(AddExternalMessageContract addMessageContract)
        {
            // No attachments yields an empty list and no information note.
            if (addMessageContract.Attachments == null)
                return new List<MessageAttachmentDto>();

            var attachments = new List<MessageAttachmentDto>();
            var namesOfSavedAttachments = new List<string>();

            // The validation service decides which attachments fit the total size allowed for
            // message owners. Each accepted one is uploaded from its byte data, and its file name
            // is recorded.
            foreach (var attachment in await attachmentValidationService.TakeWhileMaximumSizeNotExceeded(
                     addMessageContract.Attachments, global::Common.Enums.AttachmentOwnerEnum.Message))
            {
                var dto = new MessageUploadedAttachmentDto
                {
                    Name = attachment.FileName,
                    FileStream = new System.IO.MemoryStream(attachment.Data),
                    MimeType = attachment.ContentType,
                };

                attachments.Add(await messageAttachmentSubservice.CreateUploadedAttachment(dto));
                namesOfSavedAttachments.Add(attachment.FileName);
            }

            // A count mismatch means some were dropped. For example, 5 sent and 3 kept triggers
            // the note.
            if (attachments.Count() != addMessageContract.Attachments.Count)
            {
                var totalLimit = await attachmentValidationService.GetTotalLimit(global::Common.Enums.AttachmentOwnerEnum.Message);
                // Skipped files are found by file name. A skipped file whose name matches a saved
                // one is therefore not listed.
                var namesOfSkippedAttachments = addMessageContract.Attachments
                    .Select(x => x.FileName)
                    .Where(x => !namesOfSavedAttachments.Contains(x));
                // The placeholder takes the limit in megabytes rounded to an int. Math.Round
                // rounds halves to even, so 24.6 gives 25 and 24.5 gives 24.
                var text = localizationProvider.GetLocalizedValue("ExternalMessage_MaximumSumOfAttachmentSizesExceededError")
                    .Replace("{{totalSizeLimitInMegabytes}}", ((int)Math.Round(totalLimit.MegaBytes)).ToString());
                var textWithSkippedAttachmentNames = $"{text} {string.Join(", ", namesOfSkippedAttachments)}";

                var utf8 = new System.Text.UTF8Encoding();
                // The note is stored as one more attachment, so the returned list holds the kept
                // count plus one.
                attachments.Add(await messageAttachmentSubservice.CreateUploadedAttachment(new MessageUploadedAttachmentDto
                {
                    Name = "INFORMATION.txt",
                    FileStream = new System.IO.MemoryStream(utf8.GetBytes(textWithSkippedAttachmentNames)),
                    MimeType = "text/plain",
                }));
            }

            return attachments;
        }
    }
}
