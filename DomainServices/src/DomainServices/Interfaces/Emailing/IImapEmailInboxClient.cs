using DomainServices.Contracts.Emailing;

namespace DomainServices.Interfaces.Emailing
{
    /// <summary>
    /// IMAP inbox access; messages carry their IMAP unique id.
    /// </summary>
    public interface IImapEmailInboxClient : IEmailInboxClient<MimeMessageWithUniqueId>
    {
    }
}
