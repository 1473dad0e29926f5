/*
 * Synchronous sending of a MimeMessage, reporting the outcome as a bool.
 */
using Emailing.Dto;
using MimeKit;

namespace DomainServices.Interfaces.Emailing
{
    public interface IEmailSender
    {
        bool Send(EmailOutboxSettings settings, MimeMessage message);
    }
}
