/*
 * A parameterless async run for the email receive job.
 */
namespace DomainServices.Interfaces.Emailing
{
    public interface IEmailReceiveAgentJob
    {
        Task Run();
    }
}
