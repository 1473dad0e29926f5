namespace MiviZo.AgentsApi.Contracts.Configuration
{
    /// <summary>
    /// Settings shared by every agent; a null interval means none was given.
    /// </summary>
    public abstract class BaseAgentConfigurationContract
    {
        /// <summary>
        /// Interval vykonavani dotazu
        /// </summary>
        public int? ExecutionIntervalInMiliseconds { get; set; }
        /// <summary>
        /// Prepinac pro povoleni agenta
        /// </summary>
        public bool IsEnabled { get; set; }
    }
}
