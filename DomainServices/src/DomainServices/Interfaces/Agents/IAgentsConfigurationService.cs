/*
 * Asynchronous fetch of the agents configuration by site code.
 */
using MiviZo.AgentsApi.Contracts.AgentConfiguration;

namespace DomainServices.Interfaces.Agents;

public interface IAgentsConfigurationService
{
    Task<AgentsConfigurationContract> GetAgentsConfigurationsAsync(string siteCode);
}
