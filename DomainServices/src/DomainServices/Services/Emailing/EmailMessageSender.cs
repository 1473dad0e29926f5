/*
 * Sends one queued message through the transport that its resolved settings select. It first
 * checks the receiver address. It then switches on the configuration type: mail server settings go
 * through IMailMessageCreator and IEmailSender, and Exchange OAuth settings go through
 * IEmailSenderExchange. Invalid input, an unknown type or any exception sets the message to not
 * delivered. Success sets it to sent.
 */
using System;
using System.Net.Http;
using System.Net.Mail;
using System.Net.Security;
using System.Threading.Tasks;
using Common;
using Common.Logging;
using DomainServices.Contracts.Messages;
using DomainServices.Interfaces.Emailing;
using DomainServices.Interfaces.Messages;
using DomainServices.Services.Administration.EmailDetails;
using Enums;

namespace DomainServices.Services.Emailing;

public class EmailMessageSender : IEmailMessageSender
{
    private readonly IEmailSender _emailSender;
    private readonly IEmailSenderExchange _emailSenderExchange;
    private readonly IMailMessageCreator _mailMessageCreator;
    private readonly IMessagePropertyService _messagePropertyService;
    private readonly ILogger _logger;

    public EmailMessageSender(IEmailSender emailSender, IEmailSenderExchange emailSenderExchange, IMailMessageCreator mailMessageCreator, IMessagePropertyService messagePropertyService, ILogger logger)
    {
        _emailSender = emailSender;
        _emailSenderExchange = emailSenderExchange;
        _mailMessageCreator = mailMessageCreator;
        _messagePropertyService = messagePropertyService;
        _logger = logger;
    }

    /// <summary>
    /// A bad address, an unrecognised configuration type and any exception from either path all end
    /// in the same not-delivered status. The exception is logged first.
    /// </summary>
    public async Task Send(MessageToSendViaEmailContract message, EmailSettingsProvider settings)
    {
        try
        {
            if (!global::Common.EmailHelper.IsEmail(message.ReceiverAddress))
            {
                await _messagePropertyService.UpdateMessageStatusAsNotDelivered(message.Id);
                return;
            }

            switch (settings.EmailConfigurationType)
            {
                case EEmailConfigurationType.MailServer:
                    await SendViaMailServer(message, settings);
                    break;

                case EEmailConfigurationType.ExchangeOAuth:
                    await SendViaExchange(message, settings);
                    break;

                default:
                    await _messagePropertyService.UpdateMessageStatusAsNotDelivered(message.Id);
                    break;
            }
        }
        catch (Exception ex)
        {
            _logger.Error(ex);
            await _messagePropertyService.UpdateMessageStatusAsNotDelivered(message.Id);
        }
    }

    /// <summary>
    /// The outbox settings are validated before a mail message is built. Invalid settings mark the
    /// message not delivered rather than trying a send.
    /// </summary>
    private async Task SendViaMailServer(MessageToSendViaEmailContract message, EmailSettingsProvider settings)
    {
        var outboxSettings = settings.GetMailServerOutboxSettings();

        if (!outboxSettings.IsValid())
        {
            await _messagePropertyService.UpdateMessageStatusAsNotDelivered(message.Id);
            return;
        }

        var mailMessage = await _mailMessageCreator.Create(
            outboxSettings.EmailAddress,
            outboxSettings.SenderIdentification,
            message.ReceiverAddress,
            message);

        var sent = _emailSender.Send(outboxSettings, mailMessage);

        // A false result writes no status. Unlike an exception, it does not mark the message not
        // delivered.
        if (sent)
            await _messagePropertyService.UpdateMessageStatusAsSent(message.Id);
    }

    private async Task SendViaExchange(MessageToSendViaEmailContract message, EmailSettingsProvider settings)
    {
        // No validity check is made on the Exchange settings here. Any failure inside the Exchange
        // sender reaches the catch in Send.
        var exchangeSettings = settings.GetExchangeSettings();

        var sent = await _emailSenderExchange.Send(exchangeSettings, settings.EmailAddress, message);

        if (sent)
            await _messagePropertyService.UpdateMessageStatusAsSent(message.Id);
    }
}
