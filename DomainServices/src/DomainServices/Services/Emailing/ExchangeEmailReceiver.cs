/*
 * Pulls incoming mail from an Exchange postbox and turns each mail into an external-message
 * contract, emptying the data of attachments with blocked extensions. A mail that answers an
 * earlier message marks that message's processing as completed. Any other mail is stored as a new
 * external message for the given department. A mail is deleted from the server only when its
 * processing returns true, so mails that hit an unexpected error stay there for the next run.
 */
using MiviZo.Services.Mail.Exchange;
using Common.Enums;
using Common.Enums.EntityEnums;
using Common.Logging;
using DomainModel.Entitites.Messages;
using DomainServices.Contracts.Administration.BlockedFileExtensions;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Messages;
using DomainServices.Interfaces.Administration.BlockedFileExtensions;
using DomainServices.Interfaces.Emailing;
using DomainServices.Interfaces.Messages;
using DomainServices.Interfaces.Messages.Internal;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.EntityFrameworkCore;
using Microsoft.Graph.Models;
using Message = DomainModel.Entitites.Messages.Message;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http.Headers;
using System.Threading.Tasks;

namespace DomainServices.Services.Emailing
{
    public class ExchangeEmailReceiver : IEmailReceiverExchange
    {
        private readonly ICxExchangeService exchange;
        private readonly IExternalMessageSubservice externalMessageSubservice;
        private readonly IMessageProcessingService messageProcessingService;
        private readonly IMessageIdService messageIdService;
        private readonly IRepository<Message> messageRepository;
        private readonly IBlockedFileExtensionService blockedFileExtensionService;
        private readonly ILogger logger;

        public ExchangeEmailReceiver(ICxExchangeService exchange, IExternalMessageSubservice externalMessageSubservice, IMessageProcessingService messageProcessingService, IMessageIdService messageIdService, IRepository<Message> messageRepository, IBlockedFileExtensionService blockedFileExtensionService, ILogger logger)
        {
            this.exchange = exchange;
            this.externalMessageSubservice = externalMessageSubservice;
            this.messageProcessingService = messageProcessingService;
            this.messageIdService = messageIdService;
            this.messageRepository = messageRepository;
            this.blockedFileExtensionService = blockedFileExtensionService;
            this.logger = logger;
        }

        public EmailInServerTypeEnum ServerType => EmailInServerTypeEnum.Exchange;

        /// <summary>
        /// Returns without work when the connection fails or the server gives a null list. Mails
        /// are handled one after another, each on its own.
        /// </summary>
        public async Task Receive(EwsOAuthSettings settings, string postbox, Guid? departmentId)
        {
            var connected = await exchange.Connect(settings, postbox);

            if (!connected)
            {
                logger.Error("Failed to connect to Exchange server.");
                return;
            }

            var messages = await exchange.ReceiveEmail();

            if (messages is null)
            {
                return;
            }

            foreach (var message in messages)
            {
                // True also comes back for skipped mails (deleted or without text) and for
                // duplicates, so those are removed from the server as well. A mail without an ID
                // is never deleted.
                if (await ProcessMailMessage(settings, postbox, message, departmentId) && message.Id is not null)
                {
                    await exchange.DeleteEmail(message.Id);
                }
            }
        }

        private async Task<bool> ProcessMailMessage(EwsOAuthSettings settings, string postbox, MiviZo.Services.Mail.Exchange.Models.EwsMail message, Guid? departmentId)
        {
            try
            {
                if (message.Sender is null)
                {
                    // Setting a placeholder here keeps the sender non-null in the contract and in
                    // any processing-status contract built from it.
                    message.Sender = "Unknown Sender";
                }

                var addExternalMessageContract = await GetReceivedMessageAsContract(message, postbox);
                // A null contract means the mail was flagged as deleted; returning true lets it be
                // removed from the server.
                if (addExternalMessageContract is null)
                    return true;

                addExternalMessageContract.DepartmentReceiverId = departmentId;

                // Text is the subject and body joined by a newline and trimmed. For example, a
                // null subject and a null body give "\n", which trims to nothing, so the mail is
                // dropped without being stored.
                if (string.IsNullOrWhiteSpace(addExternalMessageContract.Text))
                    return true;

                // A non-null result means the mail is a reply to a known message with a mission
                // and a sender role.
                var messageStatusProcessingContract = await GetReceivedMessageAsMessageStatusProcessingContract(addExternalMessageContract);

                if (messageStatusProcessingContract != null)
                {
                    // The status contract is built without attachments, so they are carried over
                    // from the incoming mail here.
                    messageStatusProcessingContract.Attachments = addExternalMessageContract.Attachments;
                    await messageProcessingService.ChangeProcessingStatus(messageStatusProcessingContract);
                }
                else
                {
                    await externalMessageSubservice.AddExternalMessage(addExternalMessageContract);
                }

                return true;
            }
            catch (DbUpdateException dbEx) when (dbEx.InnerException?.Message.Contains("IX_Message_SiteId_ExternalId_MissionId") == true)
            {
                // Log and skip duplicate email
                logger.Info($"Message with ID {message.Id} already exists.");
                // The mail is already stored, so returning true lets Receive delete the server
                // copy instead of retrying it on every run.
                return true;
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                // False keeps the mail in the postbox so the next Receive call tries it again.
                return false;
            }
        }

        /// <summary>
        /// Returns null for deleted mails. Otherwise the contract carries the cleaned attachments,
        /// the text, the sender, the postbox as receiver, CC addresses, the mapped priority and
        /// metadata.
        /// </summary>
        private async Task<AddExternalMessageContract> GetReceivedMessageAsContract(MiviZo.Services.Mail.Exchange.Models.EwsMail message, string receiver)
        {
            //Skipping deleted mail messages
            if (message.IsDeleted)
            {
                return null;
            }

            var attachments = new List<FormFileContract>();

            try
            {
                // Attachment errors are logged below and passed on, so the mail is not stored
                // without its attachments and stays in the postbox for the next run.
                var attachmentsList = message.Attachments.Select(x =>
                new FormFileContract
                {
                    FileName = x.FileName,
                    ContentType = x.ContentType,
                    Data = x.Data
                }).ToList();

                // The blocked list is loaded once per mail and checked against every attachment.
                var blockedExtensions = await blockedFileExtensionService.GetAll();

                foreach (var externalAttachment in attachmentsList)
                {
                    // The extension is compared without its dot and ignoring case, e.g.
                    // "report.EXE" gives "EXE", which matches an entry stored as "EXE" or "exe".
                    if (blockedExtensions.Any(x => string.Equals(x.Extension, Path.GetExtension(externalAttachment.FileName)?.Replace(".", string.Empty), StringComparison.OrdinalIgnoreCase)))
                    {
                        // A blocked attachment keeps its name and content type but carries no
                        // bytes, so the recipient still sees that it was sent.
                        externalAttachment.Data = [];
                        logger.Info($"Attachment {externalAttachment.FileName} is blocked and got set to 0 bytes");
                    }
                    attachments.Add(externalAttachment);
                }

            }
            catch (Exception ex)
            {
                logger.Error(ex);
                throw;
            }

            var externalMessage = new AddExternalMessageContract
            {
                Text = $"{message.Subject}\n{message.Body}".Trim(),
                Sender = message.Sender,
                Receiver = receiver,
                CCReceivers = message.Recipients?.Split(';')
                    .Where(n => !n.Equals(receiver, StringComparison.InvariantCultureIgnoreCase))
                    .ToList(),
                Priority = MapPriority(message.Priority),
                Attachments = attachments,
                Metadata = MessageMetadataContract.FromExternalMessage(message)
            };

            return externalMessage;
        }

        /// <summary>
        /// A null priority or any value not listed below maps to Normal.
        /// </summary>
        private MessagePriorityEnum MapPriority(Importance? messagePriority)
        {
            return messagePriority switch
            {
                Importance.High => MessagePriorityEnum.High,
                Importance.Normal => MessagePriorityEnum.Normal,
                Importance.Low => MessagePriorityEnum.Low,
                _ => MessagePriorityEnum.Normal
            };
        }

        private async Task<MessageStatusProcessingContract> GetReceivedMessageAsMessageStatusProcessingContract(AddExternalMessageContract addExternalMessageContract)
        {
            // Without a reply message ID the mail counts as new, and the caller stores it as an
            // external message.
            var messageId = messageIdService.GetReplyMessageId(addExternalMessageContract);

            if (messageId.HasValue == false)
                return null;

            // Only the mission ID and the sender's role ID are read. FirstOrDefaultAsync yields
            // null when no message has this ID.
            var messageInfo = await messageRepository.GetMany(x => x.Id == messageId).Select(x => new { MissionId = x.MissionId, SenderRoleId = x.Sender.RoleId }).FirstOrDefaultAsync();

            // A missing message, mission or sender role means there is no status to update, so the
            // mail falls back to being stored as a new message.
            if (messageInfo?.MissionId == null || messageInfo.SenderRoleId == null) return null;

            // The reply's text becomes the processing text, and the status is set to Completed,
            // flagged as caused by a received email.
            var processingStatusContract = new MessageStatusProcessingContract
            {
                MessageId = messageId.Value,
                MissionId = messageInfo.MissionId.Value,
                EmailSender = addExternalMessageContract.Sender,
                IsExecutedAsResultOfReceivingEmail = true,
                MessageProcessingStatus = MessageProcessingStatusEnum.Completed,
                MessageProcessingText = addExternalMessageContract.Text,
            };

            return processingStatusContract;
        }
    }
}
