/*
 * Runs one send-and-receive cycle for a mailbox that uses Exchange OAuth settings. RunCycle gets
 * the Exchange settings once and passes them to Send and then to Receive. Send takes the pending
 * outgoing messages from the querying service and writes a status back for each one through the
 * message property service. Receive hands inbound work to the Exchange receiver. Both methods log
 * and swallow their exceptions, so a failing step never throws to the caller.
 */
using System;
using System.Threading.Tasks;
using Common;
using Common.Logging;
using DomainServices.Contracts.Messages;
using DomainServices.Interfaces.Messages;
using DomainServices.Interfaces.Messages.Internal;
using DomainServices.Services.Administration.EmailDetails;

namespace DomainServices.Services.Emailing
{
    public class EmailAgentExchange : IEmailAgentExchange
    {
        private readonly IEmailReceiverExchange _emailReceiver;
        private readonly IEmailSenderExchange _emailSender;
        private readonly IMessageToSendViaEmailQueryingService _messageToSendViaEmailQueryingService;
        private readonly IMessagePropertyService _messagePropertyService;
        private readonly ILogger _logger;

        public EmailAgentExchange(
            IEmailReceiverExchange emailReceiver,
            IEmailSenderExchange emailSender,
            IMessageToSendViaEmailQueryingService messageToSendViaEmailQueryingService,
            IMessagePropertyService messagePropertyService,
            ILogger logger
        )
        {
            _emailReceiver = emailReceiver;
            _emailSender = emailSender;
            _messageToSendViaEmailQueryingService = messageToSendViaEmailQueryingService;
            _messagePropertyService = messagePropertyService;
            _logger = logger;
        }

        /// <summary>
        /// Sending always runs first. Because Send catches everything, a failed send still lets
        /// Receive run for the same mailbox.
        /// </summary>
        public async Task RunCycle(EmailSettingsProvider settings)
        {
            var ewsConfig = settings.GetExchangeSettings();

            await Send(ewsConfig, settings.EmailAddress);
            await Receive(ewsConfig, settings.EmailAddress, settings.DepartmentId);
        }

        /// <summary>
        /// Public so a receive-only caller can use it without the send step. Any receiver failure
        /// is logged and not rethrown.
        /// </summary>
        public async Task Receive(MiviZo.Services.Mail.Exchange.EwsOAuthSettings settings, string emailAddress, Guid? departmentId)
        {
            try
            {
                await _emailReceiver.Receive(settings, emailAddress, departmentId);
            }
            catch (Exception ex)
            {
                _logger.Error(ex);
            }
        }

        /// <summary>
        /// The outer try covers a failure of the message query itself. The inner try isolates each
        /// message. For example, with three pending messages where the second throws, the first and
        /// third are still sent and only the second is marked not delivered.
        /// </summary>
        private async Task Send(MiviZo.Services.Mail.Exchange.EwsOAuthSettings settings, string emailAddress)
        {
            try
            {
                var messagesToSendViaEmail = await _messageToSendViaEmailQueryingService.GetMessagesToSendViaEmail();

                foreach (var message in messagesToSendViaEmail)
                {
                    try
                    {
                        // A receiver address that fails the email check is marked not delivered
                        // without any send attempt.
                        if (!global::Common.EmailHelper.IsEmail(message.ReceiverAddress))
                        {
                            await _messagePropertyService.UpdateMessageStatusAsNotDelivered(message.Id);
                            continue;
                        }

                        var sent = await _emailSender.Send(settings, emailAddress, message);

                        // When the sender returns false, no status is written, so the message
                        // keeps whatever status it had.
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
