/*
 * Declares a job with a single asynchronous Run entry point that takes no arguments and returns no
 * result.
 */
namespace DomainServices.Interfaces.Missions
{
    public interface ILogsCleanerAgentJob
    {
        Task Run();
    }
}
