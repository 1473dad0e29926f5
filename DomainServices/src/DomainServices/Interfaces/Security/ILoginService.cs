/*
 * Declares several session operations. These are logging in and out, logging out other sessions,
 * validating a login contract, marking an access token for logout, reading external identity
 * provider settings, and getting a user's resource and department info.
 */
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Security;
using DomainServices.Settings.Sites.Types;
using Contracts.Security;

namespace DomainServices.Interfaces.Security;

public interface ILoginService
{
    /// <summary>
    /// skipDepartmentValidation defaults to false here, but ValidateLoginContract has no default,
    /// so every caller of that method must pass it.
    /// </summary>
    Task<LoginResultContract> LoginUser(LoginWrapperContract loginContract, bool skipDepartmentValidation = false);
    Task LogoutUser();
    Task LogoutOtherSessions(bool isMobileSession);
    Task<SimpleValidationContract> ValidateLoginContract(LoginWrapperContract loginContract, bool skipDepartmentValidation);
    Task SetUserToLogout(string accessToken);
    Task<ExternalIdentityProviderSettings?> GetExternalIdentityProviderSettings();
    Task<LoginResourcesAndDepartmentsWithChildrenInfoContract> GetUserResourcesAndDepartmentsInfo(string login, string site);
}
