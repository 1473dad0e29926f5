/*
 * Declares Active Directory settings: whether AD authentication is active, the domain name for a
 * site (nullable), and the cache refresh agent's job settings, next execution date and status.
 */
using Common.Enums;
using DomainServices.Dto.Administration.ActiveDirectory;

namespace DomainServices.Interfaces.Security.ActiveDirectory;

public interface IActiveDirectoryConfiguration
{
    bool CheckIsActiveDirectoryAuthActive();
    Task<String?> GetActiveDirectoryDomainName(Guid siteId);

    Task<ActiveDirectoryCacheRefreshAgentSettingDto> GetAgentJobSettings();

    Task UpdateAgentInProgressInfo(DateTime nextExecutionDate);

    Task UpdateAgentSynchronizationStatus(ActiveDirectoryCacheRefreshStatus status);
}
