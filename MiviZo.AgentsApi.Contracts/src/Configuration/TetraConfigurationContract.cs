namespace MiviZo.AgentsApi.Contracts.Configuration
{
    /// <summary>
    /// Settings for the TETRA agent.
    /// </summary>
    public class TetraConfigurationContract : BaseAgentConfigurationContract
    {
        /// <summary>
        /// Adresa služby TETRA
        /// </summary>
        public string TetraAddress { get; set; }
    }
}
