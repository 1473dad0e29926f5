/*
 * An async receiver tied to one server type, with an optional department id.
 */
using Common.Enums;
using Emailing.Dto;

namespace DomainServices.Interfaces.Emailing
{
    public interface IEmailReceiverMailkit
    {
        EmailInServerTypeEnum ServerType { get; }
        Task Receive(EmailInboxSettings settings, Guid? departmentId);
    }
}
