/*
 * Runs the shared EmailReceiver pipeline against an IMAP mailbox, with messages keyed by UniqueId,
 * and reports IMAP as its server type. The constructor adds no logic of its own.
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

public class ImapEmailReceiverMailkit : EmailReceiver<MimeMessageWithUniqueId>, IEmailReceiverMailkit
{
    public EmailInServerTypeEnum ServerType => EmailInServerTypeEnum.IMAP;

    /// <summary>
    /// Forwards every dependency unchanged. The base takes the converter before the inbox client,
    /// so the order differs from this parameter list.
    /// </summary>
    public ImapEmailReceiverMailkit(IExternalMessageSubservice externalMessageSubservice, IImapEmailInboxClient emailInboxClient, IMimeMessageConverter mimeMessageConverter, IRepository<Message> messageRepository,
        IMessageProcessingService messageProcessingService, IMessageIdService messageIdService, ILogger logger)
        : base(externalMessageSubservice, mimeMessageConverter, emailInboxClient, messageRepository, messageProcessingService, messageIdService, logger)
    {
    }
}
