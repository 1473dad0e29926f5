/*
 * Holds the run interval and enabled flag shared by agent settings.
 */
namespace DomainServices.Settings.Sites.Types
{
    public abstract class AgentSettings
    {
        public int ExecutionIntervalInMiliseconds { get; set; }
        public bool IsEnabled { get; set; }
    }
}
