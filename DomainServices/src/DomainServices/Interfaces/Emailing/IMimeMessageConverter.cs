/*
 * Async conversion of a MimeMessage for a receiver into a nullable contract.
 */
using DomainServices.Contracts.Messages;
using MimeKit;

namespace DomainServices.Interfaces.Emailing
{
    public interface IMimeMessageConverter
    {
        Task<AddExternalMessageContract?> ConvertToAddExternalMessageContract(MimeMessage message, string receiver);
    }
}
