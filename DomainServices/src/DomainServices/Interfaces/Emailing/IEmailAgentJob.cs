/*
 * A parameterless async job entry point for email agents.
 */
namespace DomainServices.Interfaces.Emailing
{
    public interface IEmailAgentJob
    {
        Task Run();
    }
}
