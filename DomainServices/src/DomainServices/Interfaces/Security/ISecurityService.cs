/*
 * Declares authentication and account lookups for a site. These cover authorizing a user,
 * refreshing tokens, and reading login details. They also cover listing the departments of a user
 * or a site, checking membership in a site, department or resource, and checking external or
 * Active Directory authentication.
 */
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Security;
using DomainServices.Settings.Sites.Types;
using Contracts.Security;

namespace DomainServices.Interfaces.Security;

public interface ISecurityService
{
    /// <summary>
    /// Both flags default to true, so a caller must pass false explicitly to turn either one off.
    /// </summary>
    Task<LoginAuthenticationUserResultContract> AuthorizeUser(LoginWrapperContract loginData, bool shouldSaveSession = true, bool shouldValidateLicenseScenarioCul = true);
    Task<RefreshTokenResultContract> RefreshToken(RefreshTokenContract refreshTokenContract);
    Task<LoginExtendedDetailsContract> GetLoginExtendedDetails(string login, string site);
    Task<IEnumerable<LoginDepartmentContract>> GetUserDepartments(UserSiteWrapperContract userSiteContract);
    Task<IEnumerable<LoginDepartmentContract>> GetDepartmentsBySite(string site);
    Task<LoginDepartmentsWithChildrenInfoContract> GetUserDepartmentsInfoWithCheckingLicenseAndAuthUser(UserSiteWrapperContract userSiteContract);

    /// <summary>
    /// Pobiera informację o istniejących jednostkach oraz o ich liniowości.
    /// </summary>
    Task<LoginDepartmentsWithChildrenInfoContract> GetDepartmentsBySiteInfo(string site);
    Task<bool> IsAnyDepartmentInSiteAsync(string site);
    Task<bool> IsDepartmentInSiteAsync(Guid departmentId, string site);
    Task<bool> HasUserAnyDepartmentsAsync(string login, string site);
    Task<bool> IsUserInDepartmentAsync(string login, Guid departmentId, string site);
    Task<CanBeExternallyAuthenticatedResultContract> CanBeExternallyAuthenticated(CanBeExternallyAuthenticatedContract loginContract);
    /// <summary>
    /// Has the same signature as the Active Directory configuration interface.
    /// </summary>
    bool CheckIsActiveDirectoryAuthActive();
    Task<bool> CanSkipDepartmentValidationAsync(string login, string site);

    /// <summary>
    /// The result is nullable, so a lookup by external user id may return no details.
    /// </summary>
    Task<LoginExternalDetailsContract?> GetLoginDetailsByExternalId(string externalUserId);

    Task<LoginResourcesAndDepartmentsWithChildrenInfoContract> GetUserResourcesAndDepartmentsInfoWithCheckingLicenseAndAuthUser(UserSiteWrapperContract userSiteWrapperContract);

    /// <summary>
    /// Synchronous and returns a plain bool, unlike the async membership checks above it.
    /// </summary>
    bool CheckResourceValidationAsync(Guid resourceId, string username, Guid departmentId);
    
    Task<LoginResourcesAndDepartmentsWithChildrenInfoContract> GetUserResourcesAndDepartmentsInfo(UserSiteWrapperContract userSiteContract);
}
