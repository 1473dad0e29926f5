/*
 * Mail-server email agent that runs a cycle from settings and receives mail from inbox settings
 * for an optional department.
 */
using Emailing.Dto;

namespace DomainServices.Services.Emailing;

public interface IEmailAgentMailServer
{
    Task RunCycle(Administration.EmailDetails.EmailSettingsProvider settings);

    Task Receive(EmailInboxSettings settings, Guid? departmentId);
}
