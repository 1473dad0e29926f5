/*
 * Sends one outgoing message through Exchange. It connects with the OAuth settings for the given
 * postbox, builds a MIME message through the message creator and hands it to the Exchange service.
 * A failed connection is logged and returned as false before any message is built.
 */
using MiviZo.Services.Mail.Exchange;
using Common.Logging;
using DomainServices.Contracts.Messages;
using DomainServices.Interfaces.Emailing;
using MimeKit;
using System;
using System.Net.Http.Headers;
using System.Threading.Tasks;

namespace DomainServices.Services.Emailing
{
    public class EmailSenderExchange : IEmailSenderExchange
    {
        private readonly ICxExchangeService exchange;
        private readonly IMailMessageCreator mailMessageCreator;
        private readonly ILogger logger;

        public EmailSenderExchange(ICxExchangeService exchange, IMailMessageCreator mailMessageCreator, ILogger logger)
        {
            this.exchange = exchange;
            this.mailMessageCreator = mailMessageCreator;
            this.logger = logger;
        }

        public async Task<bool> Send(EwsOAuthSettings settings, string postbox, MessageToSendViaEmailContract message)
        {
            var connected = await exchange.Connect(settings, postbox);

            if (!connected)
            {
                logger.Error("Failed to connect to Exchange server.");
                return false;
            }

            // The postbox fills both of the first two address arguments, and the receiver address
            // comes from the message contract.
            MimeMessage mailMessage = await mailMessageCreator.Create(postbox, postbox, message.ReceiverAddress, message);

            return await exchange.SendEmail(mailMessage);
        }
    }
}
