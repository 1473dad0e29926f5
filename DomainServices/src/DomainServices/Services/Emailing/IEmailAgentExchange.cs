/*
 * Exchange email agent that runs a cycle from email settings and receives mail for an address and
 * an optional department.
 */
using MiviZo.Services.Mail.Exchange;

namespace DomainServices.Services.Emailing;

public interface IEmailAgentExchange
{
    Task RunCycle(Administration.EmailDetails.EmailSettingsProvider settings);

    Task Receive(EwsOAuthSettings settings, string emailAddress, Guid? departmentId);
}
