/*
 * Runs the shared EmailReceiver pipeline against a POP3 mailbox, with messages identified by their
 * index in the session, and reports POP3 as its server type. The constructor only passes its
 * dependencies to the base.
 */
using Common.Enums;
using Common.Logging;
using DomainModel.Entitites.Messages;
using DomainServices.Contracts.Emailing;
using DomainServices.Interfaces.Emailing;
using DomainServices.Interfaces.Messages;
using DomainServices.Interfaces.Messages.Internal;
using Framework.DataAccess.DataContext.Repositories;

namespace DomainServices.Services.Emailing;

public class Pop3EmailReceiverMailkit : EmailReceiver<MimeMessageWithIndex>, IEmailReceiverMailkit
{
    public EmailInServerTypeEnum ServerType => EmailInServerTypeEnum.POP3;

    /// <summary>
    /// Arguments are forwarded unchanged. The base takes the converter before the inbox client, so
    /// the order differs from this parameter list.
    /// </summary>
    public Pop3EmailReceiverMailkit(
        IExternalMessageSubservice externalMessageSubservice, 
        IPop3EmailInboxClient emailInboxClient,
        IMimeMessageConverter mimeMessageConverter, 
        IRepository<Message> messageRepository,
        IMessageProcessingService messageProcessingService, 
        IMessageIdService messageIdService, 
        ILogger logger)
        : base(externalMessageSubservice, mimeMessageConverter, emailInboxClient, messageRepository, messageProcessingService, messageIdService, logger)
    {
    }
}
