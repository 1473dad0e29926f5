/*
 * Declares lookups that take a domain name plus a list of path contracts and return group or user
 * info lists; GetUsers has an optional flag defaulting to false.
 */
using DomainServices.Contracts.Administration.ActiveDirectorySettings;
using DomainServices.Dto.Security.ActiveDirectory;

namespace DomainServices.Interfaces.Security.ActiveDirectory;

public interface IActiveDirectoryContextSubservice
{
    IList<ActiveDirectoryGroupInfoDto> GetGroups(string domainName, List<ActiveDirectoryPathContract> groupPaths);

    IList<ActiveDirectoryUserInfoDto> GetUsers(
        string domainName,
        List<ActiveDirectoryPathContract> userPaths,
        bool usersFromGroup = false);
}
