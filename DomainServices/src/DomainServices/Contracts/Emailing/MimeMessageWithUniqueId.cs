/*
 * Pairs a MimeKit message with a MailKit UniqueId behind the domain IMimeMessage interface. The
 * alias makes IMimeMessage mean the domain interface here.
 */
using DomainServices.Interfaces.Emailing;
using MailKit;
using MimeKit;
using IMimeMessage = DomainServices.Interfaces.Emailing.IMimeMessage;

namespace DomainServices.Contracts.Emailing
{
    public class MimeMessageWithUniqueId : IMimeMessage
    {
        public MimeMessageWithUniqueId(MimeMessage mimeMessage, UniqueId uniqueId)
        {
            MimeMessage = mimeMessage;
            UniqueId = uniqueId;
        }

        public MimeMessage MimeMessage { get; private set; }

        public UniqueId UniqueId { get; private set; }
    }
}
