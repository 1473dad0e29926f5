/*
 * Handles user login, logout and session calls on top of a security service and a user session
 * manager. ValidateLoginContract first checks the request, password presence, and resource or
 * department membership for the user type it looks up. Only if that passes does LoginUser ask the
 * security service to authorize, publish a mission action event for most authenticated user types,
 * and copy the outcome plus translation overwrites into a LoginResultContract. Logout, session
 * takeover and forced logout go straight to the session manager, and external identity provider
 * settings are read while impersonating the site coded CX.
 */
using Common.Attributes;
using Contracts.Security;
using DomainModel.Common.Entities.Abstractions;
using DomainModel.Helpers;
using DomainModel.Security;
using DomainServices.Contracts.Administration.Sites;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Security;
using DomainServices.Interfaces.Administration.Sites;
using DomainServices.Interfaces.Security;
using DomainServices.Interfaces.TranslationOverwrite;
using DomainServices.Security.Sessions;
using DomainServices.Settings.Sites;
using DomainServices.Settings.Sites.Types;
using NLog;
using System;
using System.Linq;
using System.Threading.Tasks;
using MiviZo.Infrastructure.UserSession.Contracts;
using Common;
using Common.Security;
using Common.Enums.EntityEnums;
using Common.Enums;
using Common.Enums.EntityEnums;

namespace DomainServices.Services.Security;

internal class LoginService : ILoginService
{
    private readonly ISecurityService _securityService;
    private readonly IUserSessionManager _userSessionManager;
    private readonly ITranslationOverwriteService _translationOverwriteService;
    private readonly ISiteSettingsProvider _siteSettingsProvider;
    private readonly ISiteService _siteService;
    private readonly ISecurityContextProvider _securityContextProvider;

    public LoginService(ISecurityService securityService, IUserSessionManager userSessionManager, ITranslationOverwriteService translationOverwriteService, ISiteSettingsProvider siteSettingsProvider, ISiteService siteService, ISecurityContextProvider securityContextProvider)
    {
        _securityService = securityService;
        _userSessionManager = userSessionManager;
        _translationOverwriteService = translationOverwriteService;
        _siteSettingsProvider = siteSettingsProvider;
        _siteService = siteService;
        _securityContextProvider = securityContextProvider;
    }

    /// <summary>
    /// Finds the site whose code is CX, ignoring letter case, and throws InvalidOperationException
    /// if there is none. The settings read runs inside an impersonation scope whose claims carry
    /// only that site's id, and the using block ends the impersonation when the read finishes or
    /// throws.
    /// </summary>
    public async Task<ExternalIdentityProviderSettings> GetExternalIdentityProviderSettings()
    {
        GetSiteContract defaultSite = _siteService.GetAll().FirstOrDefault(n => n.Code.Equals("CX", StringComparison.InvariantCultureIgnoreCase));
        
        if (defaultSite == null)
        {
            throw new InvalidOperationException("Default site 'CX' not found.");
        }
        
        var claims = new ClaimsWithSiteIdContract { SiteId = defaultSite.Id };
        ExternalIdentityProviderSettings providerConfig;
        using (_securityContextProvider.Impersonate(claims))
        {
            providerConfig = await _siteSettingsProvider.GetValueAsync(n => n.ExternalIdentityProviderSettings);
        }
        
        return providerConfig;
    }

    /// <summary>
    /// A validation failure returns the generic LoginError_Unauthorized key without calling
    /// AuthorizeUser, so the result does not say which check failed. A success or a
    /// multiple-session outcome returns the full result; any other outcome returns only error
    /// fields.
    /// </summary>
    public async Task<LoginResultContract> LoginUser(LoginWrapperContract loginContract, bool skipDepartmentValidation = false)
    {
        SimpleValidationContract validationResult = await ValidateLoginContract(loginContract, skipDepartmentValidation);
        
        if (!validationResult.IsValid)
        {
            return new LoginResultContract
            {
                Token = string.Empty,
                IsAuthenticated = false,
                ErrorMessageKey = "LoginError_Unauthorized"
            };
        }

        LoginAuthenticationUserResultContract authorizeResult = await _securityService.AuthorizeUser(loginContract, true, true);

        // A multiple-session outcome is returned like a success and carries IsMultipleUserSession
        // to the caller, but the mission action event is published only for a user who is actually
        // authenticated.
        if (authorizeResult.IsAuthenticated || authorizeResult.IsMultipleUserSession)
        {
            if (authorizeResult.IsAuthenticated)
            {
                MissionAktionEventContract missionAktionEventContract = new()
                {
                    Type = ActionTypeEnum.Add,
                    UserId = authorizeResult.UserId,
                    SiteId = authorizeResult.SiteId
                };

                // The event is skipped when the model or its user type is null and for the three
                // operations-centre types; every other authenticated type publishes an Add event
                // for its user and site.
                var eventType = authorizeResult.AuthenticationModel?.TypeOfUser;
                if (eventType.HasValue &&
                    eventType != TypeOfUserEnum.OperationCenterUser &&
                    eventType != TypeOfUserEnum.FederalGovernmentOperationsCenter &&
                    eventType != TypeOfUserEnum.OperationCenterAdministrator)
                {
                    await _userSessionManager.PublishMissionAktionEvent(missionAktionEventContract);
                }
            }

            // AuthenticationModel is copied field by field into a new contract, and the
            // translation and time format overwrites are fetched at this point.
            return new LoginResultContract()
            {
                UserId = authorizeResult.UserId,
                AreDepartmentsEnabled = authorizeResult.AreDepartmentsEnabled,
                IsAuthenticated = authorizeResult.IsAuthenticated,
                AuthenticationModel = new LoginAuthenticationResultContract
                {
                    TypeOfUser = authorizeResult.AuthenticationModel.TypeOfUser,
                    AdministratorUserSubtype = authorizeResult.AuthenticationModel.AdministratorUserSubtype,
                    DepartmentStationId = authorizeResult.AuthenticationModel.DepartmentStationId,
                    License = authorizeResult.AuthenticationModel.License,
                    ResourceId = authorizeResult.AuthenticationModel.ResourceId,
                },
                Token = authorizeResult.Token,
                RefreshToken = authorizeResult.RefreshToken,
                Expires = authorizeResult.Expires,
                IsActiveDirectoryAuthActive = authorizeResult.IsActiveDirectoryAuthActive,
                IsConfigurationInProgress = authorizeResult.IsConfigurationInProgress,
                SynchronizationRole = authorizeResult.SynchronizationRole,
                IsMultipleUserSession = authorizeResult.IsMultipleUserSession,
                MustChangePassword = authorizeResult.MustChangePassword,
                ConnectedServerName = authorizeResult.ConnectedServerName,
                TranslationOverwrites = _translationOverwriteService.GetTranslationOverwriteDictionary(),
                TimeFormatOverwrite = _translationOverwriteService.GetTimeFormatOverwrite(),
            };
        }

        // On failure, the error id, displayed message key, translated client message and license
        // flag all come from the authorization result.
        return new LoginResultContract()
        {
            Token = string.Empty,
            IsAuthenticated = false,
            ErrorID = authorizeResult.ErrorID,
            ErrorMessageKey = authorizeResult.GetErrorDisplayedForUser(),
            ErrorTranslatedClientMessage = authorizeResult.GetErrorTranslatedClientMessage(),
            IsLicenseScenarioCulExceeded = authorizeResult.IsLicenseScenarioCulExceeded
        };
    }

    public async Task LogoutUser()
    {
        await _userSessionManager.RemoveCurrentUserSession(true);
    }

    public Task LogoutOtherSessions(bool isMobileSession)
    {
        return _userSessionManager.OvertakeCurrentUserSession(isMobileSession);
    }

    /// <summary>
    /// Checks run in a fixed order and the first decisive one returns: null contract, the Superuser
    /// login, user type lookup, password presence, then either the resource check when ResourceId
    /// is set or the department check. The resource branch returns without any department check.
    /// </summary>
    public async Task<SimpleValidationContract> ValidateLoginContract(LoginWrapperContract loginContract, bool skipDepartmentValidation)
    {
        if (loginContract == null)
        {
            return new SimpleValidationContract
            {
                IsValid = false,
                TypeOfUser = null
            };
        }

        // A login equal to Superuser in any letter case is accepted here with no lookup, password,
        // resource or department check.
        if (loginContract.Login.ToLower() == "Superuser".ToLower())
        {
            return new SimpleValidationContract
            {
                IsValid = true,
                TypeOfUser = TypeOfUserEnum.Superuser
            };
        }

        LoginExtendedDetailsContract loginDetails = await _securityService.GetLoginExtendedDetails(loginContract.Login, loginContract.Site);
        TypeOfUserEnum? userType = loginDetails?.TypeOfUser;
        
        // An unknown user, or one with no type, yields an invalid result with a null TypeOfUser.
        if (userType == null)
        {
            return new SimpleValidationContract
            {
                IsValid = false,
                TypeOfUser = null
            };
        }

        // Example: an external login with an empty password passes; a regular login with an empty
        // password returns the failed result from ValidatePassword directly.
        SimpleValidationContract passwordValidationResult = ValidatePassword(loginContract.Password, loginContract.IsExternalLogin, loginDetails.TypeOfUser);
        if (!passwordValidationResult.IsValid)
        {
            return passwordValidationResult;
        }

        if (loginContract.ResourceId.HasValue)
        {
            return new SimpleValidationContract
            {
                IsValid = ValidateUserResourceAsync(userType, loginContract),
                TypeOfUser = loginDetails.TypeOfUser
            };
        }

        // The || short-circuits: if the caller passes true, the service is not asked, and if
        // skipping is allowed, ValidateUserDepartmentAsync is not run.
        bool canSkipDepartmentValidation = skipDepartmentValidation || await _securityService.CanSkipDepartmentValidationAsync(loginContract.Login, loginContract.Site);

        if (canSkipDepartmentValidation || await ValidateUserDepartmentAsync(userType, loginContract))
        {
            return new SimpleValidationContract
            {
                IsValid = true,
                TypeOfUser = loginDetails.TypeOfUser
            };
        }

        return new SimpleValidationContract
        {
            IsValid = false,
            TypeOfUser = loginDetails.TypeOfUser
        };
    }

    /// <summary>
    /// ResourceId and DepartmentStationId must both be present, otherwise false. The listed user
    /// types pass with no lookup; any other type, such as Administrator, Administration or
    /// DepartmentUser, needs the security service to confirm the resource for that login and
    /// department station.
    /// </summary>
    private bool ValidateUserResourceAsync(TypeOfUserEnum? userType, LoginWrapperContract loginContract)
    {
        if (!loginContract.ResourceId.HasValue || !loginContract.DepartmentStationId.HasValue)
        {
            return false;
        }

        return userType switch
        {
            TypeOfUserEnum.Superuser or
            TypeOfUserEnum.OperationCenterUser or
            TypeOfUserEnum.Department or
            TypeOfUserEnum.InformationManagementSystemUser or
            TypeOfUserEnum.FederalGovernmentFacility or
            TypeOfUserEnum.FederalGovernmentOperationsCenter or
            TypeOfUserEnum.Unset or
            TypeOfUserEnum.ExternalUser or
            TypeOfUserEnum.OperationCenterAdministrator => true,
            _ => _securityService.CheckResourceValidationAsync(loginContract.ResourceId.Value, loginContract.Login, loginContract.DepartmentStationId.Value),
        };
    }

    public async Task SetUserToLogout(string accessToken)
    {
        await _userSessionManager.SetUserToLogout(accessToken);
    }

    public async Task<LoginResourcesAndDepartmentsWithChildrenInfoContract> GetUserResourcesAndDepartmentsInfo(string login, string site)
    {
        UserSessionContract session = await _userSessionManager.GetCurrentUserSession();
        return await _securityService.GetUserResourcesAndDepartmentsInfo(new UserSiteWrapperContract(new UserSiteContract
        {
            Login = login,
            Site = site
        }));
    }

    /// <summary>
    /// Only Administration and DepartmentUser are checked; every other type returns true. With a
    /// department station id, Administration needs the department to belong to the site, and
    /// DepartmentUser needs the user to belong to that department. Without one, a non-mobile
    /// session is valid only if the site has no departments, and a mobile session passes.
    /// </summary>
    private async Task<bool> ValidateUserDepartmentAsync(TypeOfUserEnum? userType, LoginWrapperContract loginContract)
    {
        switch (userType)
        {
            case TypeOfUserEnum.Superuser:
            case TypeOfUserEnum.Administrator:
            case TypeOfUserEnum.CentralUser:
            case TypeOfUserEnum.BranemexConfigurationUser:
            case TypeOfUserEnum.OperationCenterUser:
            case TypeOfUserEnum.Department:
            case TypeOfUserEnum.InformationManagementSystemUser:
            case TypeOfUserEnum.FederalGovernmentFacility:
            case TypeOfUserEnum.FederalGovernmentOperationsCenter:
            case TypeOfUserEnum.Unset:
            case TypeOfUserEnum.ExternalUser:
            case TypeOfUserEnum.OperationCenterAdministrator:
                break;

            case TypeOfUserEnum.Administration:
                if (loginContract.DepartmentStationId.HasValue)
                {
                    return await _securityService.IsDepartmentInSiteAsync(loginContract.DepartmentStationId.Value, loginContract.Site);
                }
                if (!loginContract.IsMobileSession)
                {
                    // Example: an Administration login from a non-mobile session with no
                    // department chosen fails if the site has any department and passes on a site
                    // with none.
                    return !await _securityService.IsAnyDepartmentInSiteAsync(loginContract.Site);
                }

                break;

            case TypeOfUserEnum.DepartmentUser:
                if (loginContract.DepartmentStationId.HasValue)
                {
                    return await _securityService.IsUserInDepartmentAsync(loginContract.Login, loginContract.DepartmentStationId.Value, loginContract.Site);
                }
                if (!loginContract.IsMobileSession)
                {
                    return !await _securityService.IsAnyDepartmentInSiteAsync(loginContract.Site);
                }

                break;

        }

        return true;
    }

    /// <summary>
    /// Checks only that a password is present, and skips even that for external logins.
    /// </summary>
    private static SimpleValidationContract ValidatePassword(string password, bool isExternalLogin, TypeOfUserEnum? typeOfUser)
    {
        return new SimpleValidationContract
        {
            IsValid = isExternalLogin || !string.IsNullOrEmpty(password),
            TypeOfUser = typeOfUser
        };
    }
}
