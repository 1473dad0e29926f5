/*
 * Reads Active Directory settings from two sources: an application configuration flag and the site
 * settings provider. It writes the cache refresh agent's state back through that same provider.
 * GetAgentJobSettings merges the global flag, the domain settings and the agent settings into one
 * DTO and fills defaults for missing values. The two update methods each read the whole agent
 * setting object, change a few fields, and write the whole object back.
 */
using Common.Enums;
using DomainServices.Dto.Administration.ActiveDirectory;
using DomainServices.Interfaces.Security.ActiveDirectory;
using DomainServices.Settings.Sites;
using DomainServices.Settings.Sites.Types;
using Microsoft.Extensions.Configuration;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using DomainServices.Contracts.Administration.ActiveDirectorySettings;

namespace DomainServices.Services.Security.ActiveDirectory
{
    internal class ActiveDirectoryConfiguration : IActiveDirectoryConfiguration
    {
        private readonly IConfiguration configuration;
        private readonly ISiteSettingsProvider siteSettingsProvider;

        public ActiveDirectoryConfiguration(
            IConfiguration configuration,
            ISiteSettingsProvider siteSettingsProvider)
        {
            this.configuration = configuration;
            this.siteSettingsProvider = siteSettingsProvider;
        }

        /// <summary>
        /// ConfigurationBinder.GetValue returns default(bool), false, when the key is missing, so
        /// Active Directory authentication is off unless explicitly configured.
        /// </summary>
        public bool CheckIsActiveDirectoryAuthActive()
            => configuration.GetValue<bool>("UseActiveDirectoryAuthentication");

        /// <summary>
        /// Uses the site-specific overload keyed by siteId, unlike the other methods here, which
        /// call the overload without a site id.
        /// </summary>
        public async Task<string> GetActiveDirectoryDomainName(Guid siteId)
            => (await siteSettingsProvider.GetValueAsync<ActiveDirectorySettings>(siteId, x => x.ActiveDirectorySettings)).DomainName;

        public async Task<ActiveDirectoryCacheRefreshAgentSettingDto> GetAgentJobSettings()
        {
            bool isEnabled = CheckIsActiveDirectoryAuthActive();
            var activeDirectorySetting = await siteSettingsProvider.GetValueAsync<ActiveDirectorySettings>(x => x.ActiveDirectorySettings);
            var agentSetting = await siteSettingsProvider.GetValueAsync<ActiveDirectoryCacheRefreshAgentSetting>(x => x.ActiveDirectoryAgentSetting);
            // Null path collections stay null here and are replaced with empty lists when the DTO
            // is built, so consumers never receive null UserPaths or GroupPaths.
            var userPaths = activeDirectorySetting.UserPaths?.Select(x => new ActiveDirectoryPathContract(x)).ToList();
            var groupPaths = activeDirectorySetting.GroupPaths?.Select(x => new ActiveDirectoryPathContract(x)).ToList();

            return new ActiveDirectoryCacheRefreshAgentSettingDto
            {
                IsActiveDirectoryEnabled = isEnabled,
                IsCacheRefreshEnabled = agentSetting.IsCacheRefreshEnabled,
                DomainName = activeDirectorySetting.DomainName,
                UserPathFilter = activeDirectorySetting.UserPathFilter ?? ActiveDirectoryUserPathFilterEnum.ContainsGroup,
                LastExecutionDate = agentSetting.LastExecutionDate,
                RefreshIntervalInHours = agentSetting.RefreshIntervalInHours,
                RefreshScheduleTime = agentSetting.RefreshScheduleTime,
                NextExecutionDate = agentSetting.NextExecutionDate,
                UserPaths = userPaths ?? new List<ActiveDirectoryPathContract>(),
                GroupPaths = groupPaths ?? new List<ActiveDirectoryPathContract>()
            };
        }

        /// <summary>
        /// Marks a run as InProgress, storing the passed date as LastExecutionDate and clearing
        /// NextExecutionDate before the object is saved.
        /// </summary>
        public async Task UpdateAgentInProgressInfo(DateTime nextExecutionDate)
        {
            var agentSetting = await siteSettingsProvider.GetValueAsync<ActiveDirectoryCacheRefreshAgentSetting>(x => x.ActiveDirectoryAgentSetting);

            agentSetting.LastExecutionStatus = ActiveDirectoryCacheRefreshStatus.InProgress;
            agentSetting.LastExecutionDate = nextExecutionDate;
            agentSetting.NextExecutionDate = null;
            await siteSettingsProvider.SetValueAsync(x => x.ActiveDirectoryAgentSetting, agentSetting);
        }

        /// <summary>
        /// Changes only LastExecutionStatus; every other agent field is written back as it was
        /// read.
        /// </summary>
        public async Task UpdateAgentSynchronizationStatus(ActiveDirectoryCacheRefreshStatus status)
        {
            var agentSetting = await siteSettingsProvider.GetValueAsync<ActiveDirectoryCacheRefreshAgentSetting>(x => x.ActiveDirectoryAgentSetting);
            agentSetting.LastExecutionStatus = status;
            await siteSettingsProvider.SetValueAsync(x => x.ActiveDirectoryAgentSetting, agentSetting);
        }
    }
}
