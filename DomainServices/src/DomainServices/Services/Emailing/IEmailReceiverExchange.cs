/*
 * Receives Exchange mail for a postbox using OAuth settings and an optional department.
 */
using MiviZo.Services.Mail.Exchange;

namespace DomainServices.Services.Emailing;

public interface IEmailReceiverExchange
{
    Task Receive(EwsOAuthSettings settings, string postbox, Guid? departmentId);
}
