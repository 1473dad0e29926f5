/*
 * Pairs a MimeKit message with an integer index behind the domain IMimeMessage interface; both
 * values are set once in the constructor and have private setters.
 */
using DomainServices.Interfaces.Emailing;
using MimeKit;
using IMimeMessage = DomainServices.Interfaces.Emailing.IMimeMessage;

namespace DomainServices.Contracts.Emailing
{
    public class MimeMessageWithIndex : IMimeMessage
    {
        public MimeMessageWithIndex(MimeMessage mimeMessage, int index)
        {
            MimeMessage = mimeMessage;
            Index = index;
        }

        public MimeMessage MimeMessage { get; private set; }

        public int Index { get; private set; }
    }
}
