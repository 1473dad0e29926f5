/*
 * Pulls emails from an inbox and turns each into a domain record. The inbox client supplies raw
 * messages, and the MIME converter maps each one to an add-external-message contract. The message
 * ID service and the message repository then decide whether the email replies to a stored message.
 * A reply to a message with both a mission and a sender role updates that message's processing
 * status to completed. Any other email with text is stored as a new external message.
 */
using Common.Logging;
using DomainModel.Entitites.Messages;
using DomainServices.Contracts.Messages;
using DomainServices.Interfaces.Emailing;
using DomainServices.Interfaces.Messages;
using DomainServices.Interfaces.Messages.Internal;
using Emailing.Dto;
using Framework.DataAccess.DataContext.Repositories;
using MimeKit;
using IMimeMessage = DomainServices.Interfaces.Emailing.IMimeMessage;
using Microsoft.EntityFrameworkCore;

namespace DomainServices.Services.Emailing
{
    public abstract class EmailReceiver<T> where T : class, IMimeMessage
    {
        private readonly IExternalMessageSubservice _externalMessageSubservice;
        private readonly IMimeMessageConverter _mimeMessageConverter;
        private readonly IRepository<Message> _messageRepository;
        private readonly IMessageProcessingService _messageProcessingService;
        private readonly IMessageIdService _messageIdService;
        private readonly ILogger _logger;

        /// <summary>
        /// Protected so derived receivers can reach the same client that Receive configures and
        /// reads from.
        /// </summary>
        protected IEmailInboxClient<T> emailInboxClient;

        protected EmailReceiver(IExternalMessageSubservice externalMessageSubservice,
            IMimeMessageConverter mimeMessageConverter,
            IEmailInboxClient<T> emailInboxClient,
            IRepository<Message> messageRepository,
            IMessageProcessingService messageProcessingService,
            IMessageIdService messageIdService,
            ILogger logger)
        {
            _externalMessageSubservice = externalMessageSubservice;
            _mimeMessageConverter = mimeMessageConverter;
            _messageRepository = messageRepository;
            _messageProcessingService = messageProcessingService;
            _messageIdService = messageIdService;
            _logger = logger;

            this.emailInboxClient = emailInboxClient;
        }

        public async Task Receive(EmailInboxSettings settings, Guid? departmentId)
        {
            // Must come before GetMessages so that the messages read come from the inbox these
            // settings describe.
            emailInboxClient.SetConnectionSettings(settings);
            foreach (var message in emailInboxClient.GetMessages())
            {
                try
                {
                    var addExternalMessageContract = await GetReceivedMessageAsContract(message, settings.User);
                    // A null departmentId is passed through unchanged, so the contract has no
                    // receiving department.
                    addExternalMessageContract.DepartmentReceiverId = departmentId;

                    // Emails whose text is empty or whitespace are neither stored nor treated as
                    // replies, but they still reach DeleteMessage below and are removed from the
                    // inbox.
                    if (!string.IsNullOrWhiteSpace(addExternalMessageContract.Text))
                    {
                        var messageStatusProcessingContract = await GetReceivedMessageAsMessageStatusProcessingContract(addExternalMessageContract);
                        if (messageStatusProcessingContract != null)
                        {
                            // The status contract is built without attachments, so they are copied
                            // over from the converted email here.
                            messageStatusProcessingContract.Attachments = addExternalMessageContract.Attachments;
                            await _messageProcessingService.ChangeProcessingStatus(messageStatusProcessingContract);
                        }
                        else
                        {
                            await _externalMessageSubservice.AddExternalMessage(addExternalMessageContract);
                        }
                    }

                    // Reached only when every step above succeeded; a message whose handling threw
                    // is not deleted here.
                    emailInboxClient.DeleteMessage(message);
                }
                catch (DbUpdateException dbEx)
                {
                    // An inner error that names this unique index marks a duplicate email and gets
                    // an extra info line. The error is logged either way, and the loop goes on to
                    // the next message.
                    if (dbEx.InnerException?.Message
                            .Contains("IX_Message_SiteId_ExternalId_MissionId") == true)
                    {
                        _logger.Info(
                            $"Message with ID {message?.MimeMessage?.MessageId} already exists.");
                    }

                    _logger.Error(dbEx);
                }
                catch (Exception ex)
                {
                    _logger.Error(ex);
                }
            }

            // Runs once after the loop, whether or not individual messages failed.
            emailInboxClient.FinalizeMessagesDeletion();
        }

        public async Task<AddExternalMessageContract> GetReceivedMessageAsContract(T receivedMessage, string receiverEmailAddress)
        {
            return await _mimeMessageConverter.ConvertToAddExternalMessageContract(receivedMessage.MimeMessage, receiverEmailAddress);
        }

        /// <summary>
        /// Returns a completion contract only when the email replies to a stored message that has
        /// both a mission and a sender role. In every other case it returns null, which Receive
        /// takes as the cue to store the email as a new external message.
        /// </summary>
        public async Task<MessageStatusProcessingContract?> GetReceivedMessageAsMessageStatusProcessingContract(
            AddExternalMessageContract addExternalMessageContract)
        {
            var messageId = _messageIdService.GetReplyMessageId(addExternalMessageContract);

            if (messageId == null)
            {
                return null;
            }

            // Projects only the two fields needed here; FirstOrDefaultAsync yields null when no
            // message has this ID.
            var selectedData = await _messageRepository
                .GetMany(x => x.Id == messageId)
                .Select(x => new
                {
                    MissionId = x.MissionId,
                    SenderRoleId = x.Sender.RoleId
                })
                .FirstOrDefaultAsync();

            if (selectedData is not null && selectedData.MissionId.HasValue && selectedData.SenderRoleId.HasValue)
            {
                var messageStatusProcessingContract = new MessageStatusProcessingContract
                {
                    MessageId = messageId.Value,
                    MissionId = selectedData.MissionId.Value,
                    EmailSender = addExternalMessageContract.Sender,
                    IsExecutedAsResultOfReceivingEmail = true,
                    MessageProcessingStatus = global::Common.Enums.EntityEnums.MessageProcessingStatusEnum.Completed,
                    MessageProcessingText = addExternalMessageContract.Text
                };

                return messageStatusProcessingContract;
            }

            return null;
        }

    }
}
