/*
 * Declares three operations: getting Active Directory login details by Windows login and site
 * code, getting department info with license and user checks, and logging in a user, which returns
 * a login result.
 */
using DomainServices.Contracts.Security;

namespace DomainServices.Interfaces.Security.ActiveDirectory;

public interface IActiveDirectoryAuthorizationProxyService
{
    Task<LoginActiveDirectoryDetailsContract> GetLoginActiveDirectoryDetailsAsync(string windowsIdentityLogin, string siteCode);
    Task<LoginDepartmentsWithChildrenInfoContract> GetUserDepartmentsInfoWithCheckingLicenseAndAuthUser(ActiveDirectoryUserSiteContract userSiteContract);
    Task<LoginResultContract> LoginUser(ActiveDirectoryLoginContract loginContract);
}
