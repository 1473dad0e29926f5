using DomainServices.Contracts.Emailing;

namespace DomainServices.Interfaces.Emailing
{
    /// <summary>
    /// POP3 inbox access; messages carry their index in the mailbox.
    /// </summary>
    public interface IPop3EmailInboxClient : IEmailInboxClient<MimeMessageWithIndex>
    {
    }
}
