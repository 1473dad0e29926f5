/*
 * Declares a synchronous list of configurable user types and an asynchronous user-type lookup from
 * an optional user id and the user's groups.
 */
using DomainServices.Dto.Administration.ActiveDirectory;
using DomainServices.Dto.Security.ActiveDirectory;

namespace DomainServices.Interfaces.Security.ActiveDirectory;

public interface IActiveDirectoryUserTypeMappingSubservice
{
    List<UserTypeInfoDto> GetConfigurableUserTypes();

    Task<UserTypeInfoDto> GetUserTypeInfo(
        Guid? userId,
        IList<ActiveDirectoryGroupInfoDto> userGroups);
}
