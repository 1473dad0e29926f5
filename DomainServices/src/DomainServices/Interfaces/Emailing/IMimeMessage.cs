/*
 * Read-only access to a wrapped MimeKit message.
 */
using MimeKit;

namespace DomainServices.Interfaces.Emailing
{
    public interface IMimeMessage
    {
        MimeMessage MimeMessage { get; }
    }
}
