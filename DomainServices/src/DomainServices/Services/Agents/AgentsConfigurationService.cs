/*
 * Reads three groups of site settings one after another and copies their values into two per-agent
 * contracts, which are returned together in one result. Most of the Ignis ACP contract comes from
 * its own settings group, but Offset comes from the separate Ignis ACP state settings group.
 */
using MiviZo.AgentsApi.Contracts.AgentConfiguration;
using MiviZo.AgentsApi.Contracts.Configuration;
using DomainServices.Interfaces.Agents;
using DomainServices.Settings.Core.Interfaces;
using DomainServices.Settings.Sites;
using DomainServices.Settings.Sites.Types;

namespace DomainServices.Services.Agents;

/// <summary>
/// Service for retrieving agents configurations from site settings
/// </summary>
public class AgentsConfigurationService : IAgentsConfigurationService
{
    private readonly ISiteSettingsProvider siteSettingsProvider;

    public AgentsConfigurationService(ISiteSettingsProvider siteSettingsProvider)
    {
        this.siteSettingsProvider = siteSettingsProvider;
    }

    /// <summary>
    /// Gets agents configurations from the site settings
    /// </summary>
    /// <param name="siteCode">Site code</param>
    /// <returns>Agents configurations</returns>
    public async Task<AgentsConfigurationContract> GetAgentsConfigurationsAsync(string siteCode)
    {
        // Each call is awaited before the next starts, and each lambda picks one property of the
        // site settings object.
        var tetraSettings = await siteSettingsProvider.GetValueAsync(v => v.TetraControlSettings);
        var ignisACPSettings = await siteSettingsProvider.GetValueAsync(v => v.IgnisACPSettings);
        var ignisACPStateSettings = await siteSettingsProvider.GetValueAsync(v => v.IgnisACPStateSettings);

        // Offset is the only value here taken from the state settings. Every other field comes
        // from ignisACPSettings.
        var ignisACPConfiguration = new IgnisACPConfigurationContract
        {
            ExecutionIntervalInMiliseconds = ignisACPSettings.ExecutionIntervalInMiliseconds,
            IsEnabled = ignisACPSettings.IsEnabled,
            WebSocketAddress = ignisACPSettings.IgnisACPWebSocketAddress,
            IgnisACPMessageRestApiAddress = ignisACPSettings.IgnisACPMessageRestApiAddress,
            IgnisACPRestApiKey = ignisACPSettings.IgnisACPRestApiKey,
            IgnisACPRestApiToken = ignisACPSettings.IgnisACPRestApiToken,
            DeviceId = ignisACPSettings.DeviceId,
            Offset = ignisACPStateSettings.Offset,
            Timestamp = ignisACPSettings.Timestamp,
            AcceessToken = ignisACPSettings.AcceessToken
        };

        // The Tetra contract carries only the interval, the enabled flag and the address.
        var tetraConfiguration = new TetraConfigurationContract
        {
            ExecutionIntervalInMiliseconds = tetraSettings.ExecutionIntervalInMiliseconds,
            IsEnabled = tetraSettings.IsEnabled,
            TetraAddress = tetraSettings.TetraAddress
        };

        // Both agent contracts are always set, whether or not each agent is enabled.
        return new AgentsConfigurationContract
        {
            IgnisACPConfigurationContract = ignisACPConfiguration,
            TetraConfigurationContract = tetraConfiguration
        };
    }
}
