/*
 * Runs one send-and-receive cycle for a mailbox configured with separate outbox and inbox mail
 * server settings. RunCycle validates each side on its own. The outbox is used to send pending
 * messages, each built into a mail message and passed to IEmailSender. The inbox is passed to the
 * first registered receiver whose server type matches. Each step logs its own exceptions. A
 * message's status is marked sent only when the sender reports success, and not delivered on a bad
 * address or an error.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.Net.Mail;
using System.Net.Security;
using System.Threading.Tasks;
using Common;
using Common.Logging;
using DomainServices.Contracts.Messages;
using DomainServices.Interfaces.Emailing;
using DomainServices.Interfaces.Messages;
using DomainServices.Interfaces.Messages.Internal;
using DomainServices.Interfaces.Security.Licenses;
using DomainServices.Services.Administration.EmailDetails;
using Emailing.Dto;
using MimeKit;
using System.Collections.Generic;

namespace DomainServices.Services.Emailing
{
    public class EmailAgentMailServer : IEmailAgentMailServer
    {
        /// <summary>
        /// All registered receivers are injected. Receive picks one by ServerType, so the protocol
        /// handled depends on which implementations are registered.
        /// </summary>
        private readonly IEnumerable<IEmailReceiverMailkit> _emailReceivers;
        private readonly IEmailSender _emailSender;
        private readonly IMessageToSendViaEmailQueryingService _messageToSendViaEmailQueryingService;
        private readonly IMessagePropertyService _messagePropertyService;
        private readonly IMailMessageCreator _mailMessageCreator;
        private readonly ILogger _logger;

        public EmailAgentMailServer(
            IEnumerable<IEmailReceiverMailkit> emailReceivers,
            IEmailSender emailSender,
            IMessageToSendViaEmailQueryingService messageToSendViaEmailQueryingService,
            IMessagePropertyService messagePropertyService,
            IMailMessageCreator mailMessageCreator,
            ILogger logger
        )
        {
            _emailReceivers = emailReceivers;
            _emailSender = emailSender;
            _messageToSendViaEmailQueryingService = messageToSendViaEmailQueryingService;
            _messagePropertyService = messagePropertyService;
            _mailMessageCreator = mailMessageCreator;
            _logger = logger;
        }

        /// <summary>
        /// Either side may be configured alone. An invalid outbox skips sending but receiving still
        /// runs, and the reverse also holds.
        /// </summary>
        public async Task RunCycle(EmailSettingsProvider settings)
        {
            var outboxSettings = settings.GetMailServerOutboxSettings();

            if (outboxSettings.IsValid())
            {
                await Send(outboxSettings);
            }

            var inboxSettings = settings.GetMailServerInboxSettings();

            if (inboxSettings.IsValid())
            {
                await Receive(inboxSettings, settings.DepartmentId);
            }
        }

        /// <summary>
        /// Validity is checked again because this method is public and can be called without
        /// RunCycle.
        /// </summary>
        public async Task Receive(EmailInboxSettings settings, Guid? departmentId)
        {
            if (!settings.IsValid()) return;

            try
            {
                var receiver = _emailReceivers.FirstOrDefault(x => x.ServerType == settings.ServerType);
                // When no receiver matches the server type, the method returns with nothing
                // received and nothing logged.
                if (receiver == null) return;
                await receiver.Receive(settings, departmentId);
            }
            catch (Exception ex)
            {
                _logger.Error(ex);
            }
        }

        /// <summary>
        /// Same per-message isolation as the Exchange sender: one failing message is marked not
        /// delivered and the loop continues with the next message.
        /// </summary>
        private async Task Send(EmailOutboxSettings settings)
        {
            try
            {
                var messagesToSendViaEmail = await _messageToSendViaEmailQueryingService.GetMessagesToSendViaEmail();

                foreach (var message in messagesToSendViaEmail)
                {
                    try
                    {
                        if (!global::Common.EmailHelper.IsEmail(message.ReceiverAddress))
                        {
                            await _messagePropertyService.UpdateMessageStatusAsNotDelivered(message.Id);
                            continue;
                        }

                        // The sender address and identification come from the outbox settings. The
                        // recipient comes from the message.
                        var mailMessage = await _mailMessageCreator.Create(settings.EmailAddress, settings.SenderIdentification, message.ReceiverAddress, message);

                        // The send is synchronous and returns a success flag. On false, the
                        // message's status is left as it was.
                        var sent = _emailSender.Send(settings, mailMessage);

                        if (sent) await _messagePropertyService.UpdateMessageStatusAsSent(message.Id);
                    }
                    catch (Exception ex)
                    {
                        _logger.Error(ex);
                        await _messagePropertyService.UpdateMessageStatusAsNotDelivered(message.Id);
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error(ex);
            }
        }
    }
}
