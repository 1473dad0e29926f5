/*
 * Declares asynchronous steps around a login: GetActiveDirectoryLoginInfo yields the login-info
 * DTO that GetOrCreateUserContract then takes with group and cache DTOs, while mapping log info is
 * built from a site id and groups.
 */
using DomainServices.Contracts.Administration.Users.Form;
using DomainServices.Dto.Security.ActiveDirectory;

namespace DomainServices.Interfaces.Security.ActiveDirectory;

public interface IActiveDirectorySubservice
{
    Task<ActiveDirectoryLoginInfoDto> GetActiveDirectoryLoginInfo(string windowsIdentityName, string siteCode);

    Task<UserFormInputContract> GetOrCreateUserContract(
        ActiveDirectoryLoginInfoDto activeDirectoryLoginInfoDto,
        IList<ActiveDirectoryGroupInfoDto> activeDirectoryGroups,
        ActiveDirectoryUserCacheInfoDto activeDirectoryUserCacheInfoDto);

    Task<ActiveDirectoryMappingsLogInfoDto> GetActiveDirectoryMappingsLogInfoDto(
        Guid siteId,
        IList<ActiveDirectoryGroupInfoDto> userGroups);
}
