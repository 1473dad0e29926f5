/*
 * Declares asynchronous lookups, most keyed by a user login string: a user-check result, the
 * user's groups, a parameterless group list, cache info, and log info, whose login defaults to
 * null.
 */
using DomainServices.Dto.Security.ActiveDirectory;

namespace DomainServices.Interfaces.Security.ActiveDirectory;

public interface IActiveDirectoryStoreSubservice
{
    Task<ActiveDirectoryCheckingUserOperationDto> IsActiveDirectoryUser(string userLogin);

    Task<IList<ActiveDirectoryGroupInfoDto>> GetUserGroups(string userLogin);

    Task<IList<ActiveDirectoryGroupInfoDto>> GetGroups();

    Task<ActiveDirectoryUserCacheInfoDto> GetActiveDirectoryUserCacheInfoDto(string domainUserLogin);

    Task<ActiveDirectoryCacheLogInfoDto> GetActiveDirectoryLogInfo(string userLogin = null);
}
