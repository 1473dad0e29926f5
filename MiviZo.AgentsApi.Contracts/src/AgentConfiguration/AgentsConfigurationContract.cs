/*
 * Groups the Tetra and IgnisACP agent settings into one object, one property per agent.
 */
using MiviZo.AgentsApi.Contracts.Configuration;

namespace MiviZo.AgentsApi.Contracts.AgentConfiguration
{
    public class AgentsConfigurationContract
    {
        public TetraConfigurationContract TetraConfigurationContract { get; set; }
        public IgnisACPConfigurationContract IgnisACPConfigurationContract { get; set; }
    }
}
