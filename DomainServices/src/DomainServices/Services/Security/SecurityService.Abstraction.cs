using System;
using System.Collections.Generic;
using System.IdentityModel.Tokens.Jwt;
using System.Linq;
using System.Linq.Expressions;
using System.Security.Claims;
using System.Threading.Tasks;
using MiviZo.Infrastructure.UserSession.Interfaces;
using Common.Enums;
using Common.Enums.EntityEnums;
using Common.Extensions;
using Common.Logging;
using Common.Security;
using Contracts.Security;
using DomainModel;
using DomainModel.Entitites;
using DomainModel.Helpers;
using DomainModel.Security;
using DomainServices.Contracts.Administration.Users.Form;
using DomainServices.Contracts.Security;
using DomainServices.Contracts.Security.Licenses;
using DomainServices.Dto.Security;
using DomainServices.Interfaces.Administration.InitialData;
using DomainServices.Interfaces.Administration.Licenses;
using DomainServices.Interfaces.Administration.Users;
using DomainServices.Interfaces.Security;
using DomainServices.Interfaces.Security.ActiveDirectory;
using DomainServices.Interfaces.Security.Internal;
using DomainServices.Interfaces.Security.Licenses;
using DomainServices.Interfaces.Settings;
using DomainServices.Interfaces.Synchronization;
using DomainServices.Interfaces.Synchronization.Internal;
using DomainServices.Repositories;
using DomainServices.Security.Helpers;
using DomainServices.Security.Sessions;
using DomainServices.Settings.AppSettings;
using DomainServices.Settings.Sites;
using Framework.DataAccess.DataContext;
using Interfaces.CommonServices;
using Licensing;
using Licensing.Enums;
using Microsoft.EntityFrameworkCore;
using Microsoft.IdentityModel.Tokens;

namespace DomainServices.Services.Security;

public partial class SecurityService : ISecurityService
{
    /// <summary>
    /// Used directly for user lookups and, through Entry, to load a tracked user's navigations
    /// before UpdateUser saves it; RefreshToken instead reads its user through
    /// _dataContextProvider.
    /// </summary>
    private DomainModel.SecurityEntitiesContext _dbContext;
    private IJwtConfigurationProvider _jwtConfigurationProvider;
    private IJwtSecurityTokenHandlerUtility _jwtSecurityTokenHandlerUtility;
    private ILogger _logger;
    private ISynchronizationSettingsService _synchronizationSettingsService;
    private IUserRefreshTokenService _userRefreshTokenService;
    private IRefreshTokenGenerationSubservice _refreshTokenGenerationSubservice;
    private IUsersDepartmentsSubservice _usersDepartmentsSubservice;
    private ISecurityEntitiesRepository<DepartmentStation> _departmentStationRepository;
    /// <summary>
    /// Supplies both the context RefreshToken reloads the user from and the transaction scope that
    /// wraps the refresh token swap and the new token creation.
    /// </summary>
    private IDataContextProvider<DomainModel.SecurityEntitiesContext> _dataContextProvider;
    /// <summary>
    /// Records sessions after a login or refresh and reports whether the user already has another
    /// session; it also supplies the current session that the BranemexApiUser shortcut depends on.
    /// </summary>
    private IUserSessionManager _userSessionManager;
    private ISiteSettingsProvider _siteSettingsProvider;
    /// <summary>
    /// Impersonate returns a disposable scope; code inside the using block runs with the claims it
    /// was given. This is how settings and services are read for a specific site or user while no
    /// login has completed yet.
    /// </summary>
    private ISecurityContextProvider _securityContextProvider;
    private ILicenseManager _licenseManager;
    private ILicenseCulVerificationService _licenseCulVerificationService;
    private IAccessTokenProvider _accessTokenProvider;
    /// <summary>
    /// Turns the flat department list, linked by ParentId, into the nested tree returned next to
    /// the flat list.
    /// </summary>
    private ITreeBuilderService<LoginDepartmentContract, LoginDepartmentWithChildrenContract> _treeBuilderService;
    private IActiveDirectoryStoreSubservice _activeDirectoryStoreSubservice;
    private IActiveDirectoryLoginParser _activeDirectoryLoginParser;
    private IActiveDirectoryConfiguration _activeDirectoryConfiguration;
    private IInitialDataService _initialDataService;
    private ISynchronizationConfigurationRetrievingService _synchronizationConfigurationRetrievingService;
    private ISecuritySynchronizationDepartmentAccessSubservice _securitySynchronizationDepartmentAccessSubservice;
    private ISynchronizationModeProviderService _synchronizationModeProviderService;
    private ISecurityRolesSubservice _securityRolesSubservice;
    private ILicenseManagementClientService _licenseManagementClientService;
    private IUserSettingsService _userSettingsService;
    private IUserService _userService;
    /// <summary>
    /// Gives the claims UpdateUser impersonates for a user's site, so user updates are saved under
    /// that site's synchronization identity.
    /// </summary>
    private ISynchronizationSiteClaimsProvider _synchronizationSiteClaimsProvider;
    private global::Common.Interfaces.IConnectionStringConfiguration _configuration;
    private ISecurityEntitiesRepository<User> _userRepository;
    private ISecurityEntitiesRepository<Resource> _resourceRepository;
    private IAppSettingsProvider _appSettingsProvider;

    /// <summary>
    /// Stores every dependency as given, with no null checks; a missing dependency only fails when
    /// the step that uses it runs.
    /// </summary>
    public SecurityService(DomainModel.SecurityEntitiesContext dbContext,
        IJwtConfigurationProvider jwtConfigurationProvider,
        IJwtSecurityTokenHandlerUtility jwtSecurityTokenHandlerUtility,
        ILogger logger,
        ISynchronizationSettingsService synchronizationSettingsService,
        IUserRefreshTokenService userRefreshTokenService,
        IRefreshTokenGenerationSubservice refreshTokenGenerationSubservice,
        IUsersDepartmentsSubservice usersDepartmentsSubservice,
        ISecurityEntitiesRepository<DepartmentStation> departmentStationRepository,
        IDataContextProvider<DomainModel.SecurityEntitiesContext> dataContextProvider,
        IUserSessionManager userSessionManager,
        ISiteSettingsProvider siteSettingsProvider,
        ISecurityContextProvider securityContextProvider,
        ILicenseManager licenseManager,
        ILicenseCulVerificationService licenseCulVerificationService,
        IAccessTokenProvider accessTokenProvider,
        ITreeBuilderService<LoginDepartmentContract, LoginDepartmentWithChildrenContract> treeBuilderService,
        IActiveDirectoryStoreSubservice activeDirectoryStoreSubservice,
        IActiveDirectoryLoginParser activeDirectoryLoginParser,
        IActiveDirectoryConfiguration activeDirectoryConfiguration,
        IInitialDataService initialDataService,
        ISynchronizationConfigurationRetrievingService synchronizationConfigurationRetrievingService,
        ISecuritySynchronizationDepartmentAccessSubservice securitySynchronizationDepartmentAccessSubservice,
        ISynchronizationModeProviderService synchronizationModeProviderService,
        ISecurityRolesSubservice securityRolesSubservice,
        ILicenseManagementClientService licenseManagementClientService,
        IUserSettingsService userSettingsService,
        IUserService userService,
        ISynchronizationSiteClaimsProvider synchronizationSiteClaimsProvider,
        global::Common.Interfaces.IConnectionStringConfiguration configuration,
        ISecurityEntitiesRepository<User> userRepository,
        ISecurityEntitiesRepository<Resource> resourceRepository,
        IAppSettingsProvider appSettingsProvider)
    {
        _dbContext = dbContext;
        _jwtConfigurationProvider = jwtConfigurationProvider;
        _jwtSecurityTokenHandlerUtility = jwtSecurityTokenHandlerUtility;
        _logger = logger;
        _synchronizationSettingsService = synchronizationSettingsService;
        _userRefreshTokenService = userRefreshTokenService;
        _refreshTokenGenerationSubservice = refreshTokenGenerationSubservice;
        _usersDepartmentsSubservice = usersDepartmentsSubservice;
        _departmentStationRepository = departmentStationRepository;
        _dataContextProvider = dataContextProvider;
        _userSessionManager = userSessionManager;
        _siteSettingsProvider = siteSettingsProvider;
        _securityContextProvider = securityContextProvider;
        _licenseManager = licenseManager;
        _licenseCulVerificationService = licenseCulVerificationService;
        _accessTokenProvider = accessTokenProvider;
        _treeBuilderService = treeBuilderService;
        _activeDirectoryStoreSubservice = activeDirectoryStoreSubservice;
        _activeDirectoryLoginParser = activeDirectoryLoginParser;
        _activeDirectoryConfiguration = activeDirectoryConfiguration;
        _initialDataService = initialDataService;
        _synchronizationConfigurationRetrievingService = synchronizationConfigurationRetrievingService;
        _securitySynchronizationDepartmentAccessSubservice = securitySynchronizationDepartmentAccessSubservice;
        _synchronizationModeProviderService = synchronizationModeProviderService;
        _securityRolesSubservice = securityRolesSubservice;
        _licenseManagementClientService = licenseManagementClientService;
        _userSettingsService = userSettingsService;
        _userService = userService;
        _synchronizationSiteClaimsProvider = synchronizationSiteClaimsProvider;
        _configuration = configuration;
        _userRepository = userRepository;
        _resourceRepository = resourceRepository;
        _appSettingsProvider = appSettingsProvider;
    }

    /// <summary>
    /// Reads IsDepartmentsUsageEnabled as seen from the given site by running the settings read
    /// inside a scope whose claims carry only that SiteId; the scope is disposed before the value
    /// is returned.
    /// </summary>
    private async Task<bool> CheckDepartmentsUsageForSpecifiedSite(Guid siteId)
    {
        var departmentsUsage = false;
        var claimContract = new ClaimsWithSiteIdContract { SiteId = siteId, };
        using (_securityContextProvider.Impersonate(claimContract))
        {
            departmentsUsage = await _siteSettingsProvider.GetValueAsync(a => a.IsDepartmentsUsageEnabled);
        }

        return departmentsUsage;
    }

    /// <summary>
    /// Returns null when there is no current session, so AuthorizeUser falls through to the normal
    /// token path. Otherwise it reuses the current access token and the user's stored refresh token
    /// instead of issuing new ones. Expires and AreDepartmentsEnabled stay unset, and the seat
    /// check, session recording and last-mission setting of the normal path are all skipped.
    /// </summary>
    private async Task<LoginAuthenticationUserResultContract> HandleBranemexUserLogin(User user, LoginWrapperContract loginData, bool isConfigurationInProgress)
    {
        var existingUserSession = await _userSessionManager.TryGetCurrentSession();

        if (existingUserSession == null)
        {
            return null;
        }

        // Taken from the refresh token service rather than generated, so this login stores no new
        // refresh token.
        var branemexUserRefreshToken = _userRefreshTokenService.GetRefreshTokenForUser(user.Id);
        var currentAccessToken = await _accessTokenProvider.GetCurrentUserAccessToken();

        return new LoginAuthenticationUserResultContract
            {
                UserId = user.Id,
                SiteId = user.SiteId,
                IsAuthenticated = true,
                Token = currentAccessToken,
                ErrorID = null,
                RefreshToken = branemexUserRefreshToken,
                IsActiveDirectoryAuthActive = CheckIsActiveDirectoryAuthActive(),
                IsConfigurationInProgress = isConfigurationInProgress,
                AuthenticationModel = new LoginAuthenticationResultContract
                {
                    TypeOfUser = user.TypeOfUser,
                    AdministratorUserSubtype = user.AdministratorUserSubtype,
                    ResourceId = loginData.ResourceId,
                    DepartmentStationId = loginData.DepartmentStationId
                }
            }
            ;
    }

    /// <summary>
    /// Decides in this order. A user flagged LoginBypassActiveDirectory is refused unless an Active
    /// Directory login is supplied. An administrator logging in as Superuser passes, because
    /// CheckSuperUser has already checked that password. A supplied Active Directory login is
    /// checked against the directory, and a supplied external id must equal the user's Email.
    /// Otherwise the password is checked against the stored salt and hash.
    /// </summary>
    private async Task<bool> CanAuthorizeUser(User user, LoginWrapperContract loginData)
    {
        if (user.LoginBypassActiveDirectory && loginData.ActiveDirectoryLogin.IsNullOrEmpty())
        {
            return false;
        }

        if (user.TypeOfUser == TypeOfUserEnum.Administrator
            && "Superuser".Equals(loginData.Login, StringComparison.CurrentCultureIgnoreCase))
        {
            return true;
        }

        if (!loginData.ActiveDirectoryLogin.IsNullOrEmpty())
        {
            // Takes precedence over the external id and the password: once an Active Directory
            // login is present, the password is not looked at.
            return await ValidateUserActiveDirectoryLogin(user.ActiveDirectoryLogin, user.SiteId, loginData.ActiveDirectoryLogin);
        }

        if (!string.IsNullOrEmpty(loginData.ExternalUserId))
        {
            return user.Email == loginData.ExternalUserId;
        }

        // Only password failures raise InvalidLoginAttempts; Active Directory and external id
        // mismatches return false without counting.
        var passwordData = new PasswordData(user.Salt, user.Password);
        var correctCredentials = SecurityHelper.ValidateCredential(passwordData, loginData.Password);

        if (!correctCredentials)
        {
            // Saved straight away so AuthorizeUser can compare it with the configured maximum. For
            // example, with a maximum of 3 and a counter at 0, the third wrong password sets it to
            // 3, and 3 >= 3 deactivates the account.
            user.InvalidLoginAttempts++;

            await UpdateUser(user);
        }

        return correctCredentials;
    }

    /// <summary>
    /// Throws only when all three hold: the user has an ExpirationDate, the license is a trial, and
    /// that date is before the current UTC time. Under a non-trial license ExpirationDate is
    /// ignored here.
    /// </summary>
    private void CheckTrialDate(User user, License userLicense)
    {
        if (user.ExpirationDate != null && userLicense.IsTrial && user.ExpirationDate < DateTime.UtcNow)
        {
            _logger.Error($"The user account has expired on: {user.ExpirationDate}");
            throw new AuthorizeUserException(new LoginAuthenticationUserResultContract
            {
                Token = string.Empty,
                IsAuthenticated = false,
                HasUserExpired = true,
                AuthenticationModel = new LoginAuthenticationResultContract { TypeOfUser = null, AdministratorUserSubtype = null }
            });
        }
    }

    /// <summary>
    /// Runs the delegate inside a scope whose claims carry only the given SiteId and returns
    /// whatever the delegate returns; the scope is disposed when the delegate returns.
    /// </summary>
    private T RunImpersonated<T>(Guid siteId, Func<T> action)
    {
        var claimContract = new ClaimsWithSiteIdContract { SiteId = siteId, };
        using (_securityContextProvider.Impersonate(claimContract))
        {
            return action.Invoke();
        }
    }
    
    /// <summary>
    /// Succeeds only when three checks pass: the parser finds the supplied login equal to the
    /// stored one and non-empty, the user's site has an Active Directory domain name, and the
    /// directory store, called as that site, reports the login as a directory user.
    /// </summary>
    private async Task<bool> ValidateUserActiveDirectoryLogin(string userActiveDirectoryLogin, Guid userSiteId, string activeDirectoryLogin)
    {
        if (!_activeDirectoryLoginParser.CheckAreEqualAndNotEmpty(activeDirectoryLogin, userActiveDirectoryLogin))
        {
            return false;
        }

        var activeDirectoryDomainName = await _activeDirectoryConfiguration.GetActiveDirectoryDomainName(userSiteId);
        if (string.IsNullOrEmpty(activeDirectoryDomainName))
        {
            return false;
        }

        var checkingResult = await RunImpersonated(userSiteId, () => _activeDirectoryStoreSubservice.IsActiveDirectoryUser(activeDirectoryLogin));

        return checkingResult.IsActiveDirectoryUser;
    }
    
    /// <summary>
    /// Loads every navigation of the tracked user that is not yet loaded, so FillFromEntity copies
    /// the complete related data into the edit contract. It then passes that contract to
    /// UpdateState inside a scope that impersonates the claims the synchronization provider gives
    /// for the user's site.
    /// </summary>
    private async Task UpdateUser(User user)
    {
        var entry = _dbContext.Entry(user);
        foreach (var nav in entry.Navigations)
        {
            if (!nav.IsLoaded)
            {
                await nav.LoadAsync();
            }
        }

        var claims = await _synchronizationSiteClaimsProvider.GetClaims(user.SiteId);
        using (_securityContextProvider.Impersonate(claims))
        {
            var editContract = new UserFormInputContract();
            editContract.FillFromEntity(user);

            await _userService.UpdateState(editContract);
        }
    }

    /// <summary>
    /// With shouldSaveSession false, no session is recorded and a user who passes every check is
    /// reported as authenticated. With shouldValidateLicenseScenarioCul false, the seat check is
    /// skipped. CanGetUserDepartments passes both as false to test credentials and license;
    /// CreateToken still runs and stores a refresh token in that case.
    /// </summary>
    public async Task<LoginAuthenticationUserResultContract> AuthorizeUser(LoginWrapperContract loginData,
        bool shouldSaveSession = true,
        bool shouldValidateLicenseScenarioCul = true)
    {
        try
        {
            // Fetched first because both the department access check and the SynchronizationRole
            // in the result depend on it.
            var synchronizationMode = await _synchronizationModeProviderService.Get(loginData.SynchronizationClientName);
            // A caller that names no server gets the configured distributed server name, or an
            // empty string on a non-distributed system; the value goes into the token claims and
            // the result.
            if (loginData.ConnectedServerName.IsNullOrWhiteSpace())
            {
                loginData.ConnectedServerName = _configuration.IsDistributedSystem
                    ? _configuration.DistributedServerName
                    : string.Empty;
            }

            // Runs before the user is looked up, so a refused station fails even for an unknown
            // login; the refusal arrives as AuthorizeUserException and is returned by the catch
            // below.
            await ValidateHasAccessToDepartment(loginData, synchronizationMode);

            // May throw AuthorizeUserException when the login is Superuser and the license service
            // rejects the password.
            var user = await GetUserToAuthorize(loginData);
            // An unknown login returns the same result as a wrong password: not authenticated and
            // with no error id.
            if (user == null)
            {
                return new LoginAuthenticationUserResultContract
                {
                    IsAuthenticated = false,
                    ErrorID = null,
                    AuthenticationModel = new LoginAuthenticationResultContract
                    {
                        TypeOfUser = null,
                        AdministratorUserSubtype = null
                    }
                };
            }

            // Checked before the trial date and the password, so a deactivated account reports
            // HasUserBeenDeactivated even with wrong credentials, and its failed attempts are no
            // longer counted.
            if (user.AccountDeactivated)
            {
                return new LoginAuthenticationUserResultContract
                {
                    IsAuthenticated = false,
                    HasUserBeenDeactivated = true,
                    AuthenticationModel = new LoginAuthenticationResultContract
                    {
                        TypeOfUser = null,
                        AdministratorUserSubtype = null
                    }
                };
            }

            // The user's cached custom license is dropped before GetLicense reads the license that
            // the trial check, the seat check and the returned LicenseBasicContract all use.
            _licenseManager.TryRemoveCachedCustomLicense(user.Id);
            var userLicense = await _licenseManager.GetLicense(user.Id);
            // Runs before the credentials check, so an expired trial user gets HasUserExpired
            // whether or not the password is right.
            CheckTrialDate(user, userLicense);

            if (!await CanAuthorizeUser(user, loginData))
            {
                // For a password failure, CanAuthorizeUser has already raised and saved the
                // counter, so here it is only compared with the configured maximum.
                var maxInvalidLoginAttemptsSettings = await _appSettingsProvider.GetValueAsync(a => a.MaxInvalidLoginAttemptsSetting);
                if (user.InvalidLoginAttempts >= maxInvalidLoginAttemptsSettings.MaxInvalidLoginAttempts)
                {
                    // Saved through UpdateUser; the next attempt then stops at the
                    // AccountDeactivated check above and reports HasUserBeenDeactivated.
                    user.AccountDeactivated = true;

                    await UpdateUser(user);

                    return new LoginAuthenticationUserResultContract
                    {
                        IsAuthenticated = false,
                        HasLoginAttemptsExceeded = true,
                        AuthenticationModel = new LoginAuthenticationResultContract
                        {
                            TypeOfUser = null,
                            AdministratorUserSubtype = null
                        }
                    };
                }

                return new LoginAuthenticationUserResultContract
                {
                    IsAuthenticated = false,
                    ErrorID = null,
                    AuthenticationModel = new LoginAuthenticationResultContract
                    {
                        TypeOfUser = null,
                        AdministratorUserSubtype = null
                    }
                };
            }

            // A successful login resets the counter to zero and writes the user only when the
            // counter was above zero.
            if (user.InvalidLoginAttempts > 0)
            {
                user.InvalidLoginAttempts = default(int);
                await UpdateUser(user);
            }

            // Throws unless the activation is valid or the user is a main or synchronization
            // administrator; the result is kept for the LicenseBasicContract in both the seat
            // check and the response.
            var licenseActivationVerificationResult = await ValidateLicense(user);

            // Viewers never count as in configuration. Other users who are neither main nor
            // synchronization administrators are refused while configuration is in progress, and
            // administrators just get the flag in their result.
            var (synchronizationConfiguration, isConfigurationInProgress) = await ValidateCompletionOfConfigurationProcess(user);

            // A BranemexApiUser with a current session gets the shortcut result; without one,
            // HandleBranemexUserLogin returns null and the user continues down the normal token
            // path.
            if (user.TypeOfUser == TypeOfUserEnum.BranemexApiUser)
            {
                var branemexLoginResultContract = await HandleBranemexUserLogin(user, loginData, isConfigurationInProgress);

                if (branemexLoginResultContract != null)
                {
                    return branemexLoginResultContract;
                }
            }

            // Runs after the BranemexApiUser shortcut, so a shortcut login is not subject to the
            // seat check.
            if (shouldValidateLicenseScenarioCul)
            {
                await ValidateLicenseScenarioCul(user, userLicense, licenseActivationVerificationResult);
            }

            // IsActiveDirectorySynchronizationClient is true whenever ActiveDirectoryLogin is
            // non-null, even if it is empty.
            var claimsContract =
                new BaseClaimsContract
                {
                    DepartmentStationId = loginData.DepartmentStationId,
                    ResourceId = loginData.ResourceId,
                    BranemexAgentType = loginData.BraneMexAgentType,
                    SynchronizationClientName = loginData.SynchronizationClientName,
                    IsActiveDirectorySynchronizationClient = loginData.ActiveDirectoryLogin != null,
                    ConnectedServerName = loginData.ConnectedServerName,
                };

            // Besides the access token, CreateToken calls CreateForUser with a newly generated
            // refresh token, including for the no-session calls made from CanGetUserDepartments.
            var createAccessTokenResult = await CreateToken(user, claimsContract);

            var areaDepartmentsEnabled = await CheckDepartmentsUsageForSpecifiedSite(user.SiteId);

            CheckUserSessionResultDto checkSessionResult = null;
            // When sessions are saved, CheckUserSessionAfterLogin reports whether another session
            // exists. If it does, the result below carries IsMultipleUserSession true and
            // IsAuthenticated false while still holding the new tokens.
            if (shouldSaveSession)
            {
                checkSessionResult = await _userSessionManager.CheckUserSessionAfterLogin(createAccessTokenResult, loginData.IsMobileSession);
            }

            // A failure while setting TryOpenLastMission is logged and swallowed, so it does not
            // turn a login that has already produced tokens into a failure.
            try
            {
                if (!loginData.IsMobileSession)
                {
                    await SetTryOpenLastMissionSetting(user, loginData.DepartmentStationId);
                }
            }
            catch (Exception e)
            {
                _logger.Error(e, "Error while setting TryOpenLastMission after login");
            }

            // Both session flags short-circuit on shouldSaveSession, so checkSessionResult is only
            // read when it was set. SynchronizationRole is Client on a client-mode server whatever
            // the stored configuration says; otherwise it is the latest configuration's type, or
            // null when there is none.
            return new LoginAuthenticationUserResultContract
            {
                IsMultipleUserSession = shouldSaveSession && checkSessionResult.IsMultipleUserSession,
                UserId = user.Id,
                SiteId = user.SiteId,
                IsAuthenticated = !shouldSaveSession || !checkSessionResult.IsMultipleUserSession,
                Token = createAccessTokenResult.AccessToken,
                RefreshToken = createAccessTokenResult.RefreshToken,
                Expires = createAccessTokenResult.Expires,
                ErrorID = null,
                AreDepartmentsEnabled = areaDepartmentsEnabled,
                IsActiveDirectoryAuthActive = CheckIsActiveDirectoryAuthActive(),
                IsConfigurationInProgress = isConfigurationInProgress,
                SynchronizationRole = synchronizationMode.IsClient()
                    ? SynchronizationRoleEnum.Client
                    : synchronizationConfiguration?.ConfigurationType,
                AuthenticationModel = new LoginAuthenticationResultContract
                {
                    TypeOfUser = user.TypeOfUser,
                    AdministratorUserSubtype = user.AdministratorUserSubtype,
                    DepartmentStationId = loginData.DepartmentStationId,
                    ResourceId = loginData.ResourceId,
                    License = new LicenseBasicContract(userLicense, licenseActivationVerificationResult.IsValid)
                },
                MustChangePassword = user.MustChangePassword,
                ConnectedServerName = createAccessTokenResult.AccessTokenClaims.ConnectedServerName,
            }
                ;
        }
        catch (AuthorizeUserException ex)
        {
            // Refusals from the validation helpers arrive here with their prepared result, which
            // is returned as is with its specific flag set.
            return ex.LoginAuthenticationUserResultContract;
        }
        catch (Exception ex)
        {
            // Any other failure is logged under a generated id, which goes into ErrorID so the
            // error can be matched to the log; the login is reported as not authenticated.
            var errorID = _logger.ErrorWithId(ex);
            return new LoginAuthenticationUserResultContract
            {
                IsAuthenticated = false,
                ErrorID = errorID,
                AuthenticationModel = new LoginAuthenticationResultContract
                {
                    TypeOfUser = null,
                    AdministratorUserSubtype = null
                }
            };
        }
    }

    /// <summary>
    /// Acts only for BranemexConfigurationUser and BranemexApiUser. It copies the site's
    /// OpenLastMissionSetting into the TryOpenLastMission user setting, inside a scope carrying
    /// this user's id, site and station with an empty role id, so the setting is written for this
    /// user.
    /// </summary>
    private async Task SetTryOpenLastMissionSetting(User user, Guid? departmentStationId)
    {
        if (user.TypeOfUser != TypeOfUserEnum.BranemexConfigurationUser && user.TypeOfUser != TypeOfUserEnum.BranemexApiUser)
        {
            return;
        }

        var claimContract = new ClaimsWithSiteIdContract
        {
            SiteId = user.SiteId,
            UserId = user.Id,
            CurrentRoleId = Guid.Empty,
            DepartmentStationId = departmentStationId
        };

        using (_securityContextProvider.Impersonate(claimContract))
        {
            var openLastMission = await _siteSettingsProvider.GetValueAsync(x => x.OpenLastMissionSetting);
            await _userSettingsService.SetUserSetting(x => x.TryOpenLastMission, openLastMission);
        }
    }

    /// <summary>
    /// Checks the token against the provider's validation parameters with lifetime checking
    /// switched off, so an expired access token still yields its claims. It returns null when
    /// validation throws a SecurityTokenException (which is logged) or when the validated token is
    /// not a JwtSecurityToken; exceptions of other types are not caught here.
    /// </summary>
    private ClaimsPrincipal TryParseTokenClaimsPrincipal(string token)
    {
        var handler = new JwtSecurityTokenHandler();

        var validationParameters = _jwtConfigurationProvider.GetTokenValidationParameters();
        try
        {
            validationParameters.ValidateLifetime = false; // to check users session expiration

            var principal = handler.ValidateToken(token, validationParameters, out var securityToken);
            if (securityToken is JwtSecurityToken)
            {
                return principal;
            }

            return null;
        }
        catch (SecurityTokenException ex)
        {
            _logger.Error(ex);
            return null;
        }
    }

    /// <summary>
    /// The order matters. The old token's claims identify the user; the refresh token is checked
    /// and invalidated; the user is reloaded with roles; new tokens are created from the old claims
    /// and the session is recorded, all in one transaction. Only after commit is the session's
    /// stored access token replaced. Success reports that final update, while the new tokens are
    /// returned either way.
    /// </summary>
    public async Task<RefreshTokenResultContract> RefreshToken(RefreshTokenContract refreshTokenContract)
    {
        if (refreshTokenContract == null)
        {
            throw new ArgumentNullException(nameof(refreshTokenContract));
        }

        var claimsPrincipal = TryParseTokenClaimsPrincipal(refreshTokenContract.Token);

        if (claimsPrincipal == null)
        {
            return new RefreshTokenResultContract() { Success = false };
        }

        // The new token is built from these claims, so station, resource, synchronization client
        // and server name carry over from the old token, while CreateToken refills the user, roles
        // and site from the database.
        var claimsContract = ClaimsHelper.GetClaimsContract(claimsPrincipal.Claims);
#pragma warning disable SA1312
        // Everything up to CommitAsync runs in this scope; the early returns below leave it
        // without calling CommitAsync.
        await using var transactionScope = _dataContextProvider.CreateTransactionScope();

        // A refresh token that IsValid rejects for this user ends the refresh with Success false
        // and no new tokens.
        if (!_userRefreshTokenService.IsValid(claimsContract.UserId, refreshTokenContract.RefreshToken))
        {
            return new RefreshTokenResultContract { Success = false };
        }

        // The presented refresh token is invalidated before CreateToken stores the replacement.
        _userRefreshTokenService.Invalidate(claimsContract.UserId, refreshTokenContract.RefreshToken);

        // SingleAsync throws when the user id taken from the token matches no user row.
        var user = await _dataContextProvider.Get().User
            .Include(a => a.UserRoles)
            .Include(a => a.Site)
            .Include(a => a.UserResourceRoles)
            .SingleAsync(u => u.Id == claimsContract.UserId);

        var userLicense = await _licenseManager.GetLicense(user.Id);
        // A missing license, or a license without an organization, ends the refresh with Success
        // false after the old refresh token was invalidated.
        if (userLicense?.Organization == null)
        {
            _logger.Error("License organization is not set for user: " + user.Name);

            return new RefreshTokenResultContract() { Success = false };
        }

        var createTokenResult = await CreateToken(user, claimsContract);
        // The multiple-session result is not used here, so a second session does not block a
        // refresh.
        await _userSessionManager.CheckUserSessionAfterLogin(createTokenResult, refreshTokenContract.IsMobileSession);
#pragma warning restore SA1312
        await transactionScope.CommitAsync();

        // Runs after commit and is keyed by the old access token, so the session that held it is
        // switched to the new one; its outcome becomes Success.
        var updateResult = await _userSessionManager.TryUpdateUserSessionAccessToken(
            createTokenResult.AccessTokenClaims,
            refreshTokenContract.Token,
            createTokenResult.AccessToken);

        return new RefreshTokenResultContract
        {
            Success = updateResult,
            Token = createTokenResult.AccessToken,
            RefreshToken = createTokenResult.RefreshToken,
            Expires = createTokenResult.Expires
        };
    }

    /// <summary>
    /// Carries a ready LoginAuthenticationUserResultContract out of the validation helpers.
    /// AuthorizeUser catches it and returns the contract unchanged, so throwing it is how a helper
    /// ends a login with a specific flag such as HasUserExpired or IsConfigurationInProgress.
    /// </summary>
    private class AuthorizeUserException : Exception
    {
        public LoginAuthenticationUserResultContract LoginAuthenticationUserResultContract
        {
            get;
            private set;
        }

        public AuthorizeUserException(LoginAuthenticationUserResultContract loginAuthenticationUserResultContract)
        {
            LoginAuthenticationUserResultContract = loginAuthenticationUserResultContract;
        }
    }

    /// <summary>
    /// The superuser when the login names it, otherwise the site's user with these initials;
    /// credentials are checked afterwards by CanAuthorizeUser.
    /// </summary>
    private async Task<DomainModel.Entitites.User> GetUserToAuthorize(LoginWrapperContract loginData)
    {
        // A wrong superuser password throws here. A correct one with no matching administrator
        // returns null and falls through to the initials lookup below.
        var superUser = await CheckSuperUser(loginData.Login, loginData.Password, loginData.Site);
        if (superUser != null)
        {
            return superUser;
        }

        // Initials match case-insensitively by upper-casing both sides. An empty site selects
        // users with no site; otherwise the site code must also match case-insensitively. With
        // several matches, FirstOrDefaultAsync returns one with no ordering applied.
        var predicate = (Expression<Func<User, bool>>)(user => user.Initials.ToUpper() == loginData.Login.ToUpper());
        if (string.IsNullOrEmpty(loginData.Site))
        {
            predicate = predicate.And(user => user.Site == null);
        }
        else
        {
            predicate = predicate.And(user => user.Site.Code.ToUpper() == loginData.Site.ToUpper());
        }

        // Roles, site and resource roles are loaded here because CreateToken's role lookup and
        // later steps read them from this entity.
        return await _dbContext.User
            .Include(a => a.UserRoles)
            .Include(a => a.Site)
            .Include(a => a.UserResourceRoles)
            .Where(predicate)
            .FirstOrDefaultAsync();
    }

    /// <summary>
    /// Checks the login and password of an active user of the site; the user type is only given
    /// back for correct credentials.
    /// </summary>
    public async Task<CanBeExternallyAuthenticatedResultContract> CanBeExternallyAuthenticated(CanBeExternallyAuthenticatedContract loginContract)
    {
        // Deactivated users and users of other sites are not found. Unlike AuthorizeUser, this
        // counts no failed attempts, does not handle the superuser and checks no license.
        var user = await _dbContext.User
            .FirstOrDefaultAsync(u => u.Initials.ToUpper() == loginContract.Login.ToUpper() && u.SiteId == loginContract.SiteId && !u.AccountDeactivated);

        if (user == null)
        {
            return new CanBeExternallyAuthenticatedResultContract { CanBeAuthenticated = false };
        }

        var correctCredentials = SecurityHelper.ValidateCredential(new PasswordData(user.Salt, user.Password), loginContract.Password);

        return new CanBeExternallyAuthenticatedResultContract
        {
            CanBeAuthenticated = correctCredentials,
            Type = correctCredentials ? user.TypeOfUser : null,
            AdministratorUserSubtype = correctCredentials ? user.AdministratorUserSubtype : null
        };
    }

    /// <summary>
    /// The login is compared case-insensitively and the password goes to the license management
    /// service. On success, only an active administrator with no subtype whose site code equals
    /// site is returned; that site comparison is not upper-cased.
    /// </summary>
    private async Task<DomainModel.Entitites.User> CheckSuperUser(string login, string password, string site)
    {
        if (login.ToLower() == "Superuser".ToLower())
        {
            var licenseResult = await _licenseManagementClientService.CheckSuperUserPassword(password);
            if (licenseResult.Code != UsePasswordResultCodeEnum.Correct)
            {
                throw new AuthorizeUserException(new LoginAuthenticationUserResultContract
                {
                    Token = string.Empty,
                    IsAuthenticated = false,
                    SuperUserPasswordResultCode = licenseResult.Info,
                    AuthenticationModel = new LoginAuthenticationResultContract
                    {
                        TypeOfUser = null,
                        AdministratorUserSubtype = null
                    }
                });
            }

            var superUser = await _dbContext.User.Include(a => a.UserRoles)
                .Include(a => a.Site)
                .Include(a => a.UserResourceRoles)
                .FirstOrDefaultAsync(user => user.TypeOfUser == TypeOfUserEnum.Administrator && !user.AccountDeactivated && user.Site.Code == site && user.AdministratorUserSubtype == null);

            return superUser;
        }

        return null;
    }

    /// <summary>
    /// Matches an active user by initials and site as GetUserToAuthorize does, and returns only the
    /// user type, which is null when no user matches.
    /// </summary>
    public async Task<LoginExtendedDetailsContract> GetLoginExtendedDetails(string login, string site)
    {
        var predicate = (Expression<Func<User, bool>>)(user => user.Initials.ToUpper() == login.ToUpper() && !user.AccountDeactivated);
        if (string.IsNullOrEmpty(site))
        {
            predicate = predicate.And(user => user.Site == null);
        }
        else
        {
            predicate = predicate.And(user => user.Site.Code.ToUpper() == site.ToUpper());
        }

        var user = await _dbContext.User
            .Include(a => a.Site)
            .Where(predicate).FirstOrDefaultAsync();

        return new LoginExtendedDetailsContract(user?.TypeOfUser);
    }

    /// <summary>
    /// Takes the departments the login is assigned to on the site, then keeps only those the named
    /// synchronization client may use.
    /// </summary>
    public async Task<IEnumerable<LoginDepartmentContract>> GetUserDepartments(UserSiteWrapperContract userSiteContract)
    {
        var departments =
            await _usersDepartmentsSubservice.GetUserDepartmentsByLoginAndSite(userSiteContract.Login, userSiteContract.Site);

        return await _securitySynchronizationDepartmentAccessSubservice.FilterByAvailability(userSiteContract.SynchronizationClientName, departments);
    }

    /// <summary>
    /// Lists the site's departments that have at least one role link, for any user; the site code
    /// compares case-insensitively.
    /// </summary>
    public async Task<IEnumerable<LoginDepartmentContract>> GetDepartmentsBySite(string site)
    {
        var departments = await _departmentStationRepository
            .GetMany(ds => ds.Site.Code.ToUpper() == site.ToUpper() && ds.RoleDepartmentStations.Any(), new[] { "Site", "RoleDepartmentStations" })
            .Select(ds => new LoginDepartmentContract
            {
                Id = ds.Id,
                Name = ds.Name,
                ParentId = ds.ParentId,
                DepartmentRights = (int?)ds.DepartmentRights,
            })
            .ToListAsync();

        return departments;
    }

    /// <summary>
    /// IsAnyDepartmentDefined stays true when the user has departments; the site is only queried
    /// when the user's list is empty. For example, a user with no departments on a site with two
    /// undeleted departments gets an empty list and IsAnyDepartmentDefined true, while false means
    /// the site itself has none.
    /// </summary>
    private async Task<LoginDepartmentsWithChildrenInfoContract> GetUserDepartmentsInfo(UserSiteWrapperContract userSiteContract)
    {
        var isAny = true;
        // Sorted by name before the tree is built, so the flat list is in name order.
        var departments = (await GetUserDepartments(userSiteContract)).OrderBy(d => d.Name).ToList();
        if (!departments.Any())
        {
            isAny = await _departmentStationRepository.AnyAsync(ds => ds.Site.Code.ToUpper() == userSiteContract.Site.ToUpper() && ds.DeleteDate == null);
        }

        var departmentsTree = _treeBuilderService.Build(departments);

        return new LoginDepartmentsWithChildrenInfoContract
        {
            DepartmentsTree = departmentsTree,
            Departments = departments,
            IsAnyDepartmentDefined = isAny,
        };
    }

    /// <summary>
    /// Runs every AuthorizeUser check without saving a session or checking seats, as a credentials
    /// and license test before departments are handed out.
    /// </summary>
    private async Task<LoginAuthenticationUserResultContract>
        CanGetUserDepartments(UserSiteWrapperContract userSiteContract)
    {
        return await AuthorizeUser(new LoginWrapperContract(userSiteContract), false, false);
    }

    /// <summary>
    /// Departments are always read, but they are returned only when the license enables departments
    /// and the credentials check passes. With no departments feature, the credentials check is
    /// skipped and the result is empty lists with IsAnyDepartmentDefined false. The license is
    /// looked up by the login string.
    /// </summary>
    public async Task<LoginDepartmentsWithChildrenInfoContract> GetUserDepartmentsInfoWithCheckingLicenseAndAuthUser(UserSiteWrapperContract userSiteContract)
    {
        var hasAccess = false;

        var result = await GetUserDepartmentsInfo(userSiteContract);

        var license = await _licenseManager.GetLicense(userSiteContract.Login);
        var isThereLicenseForDepartments = license?.Features?.Departments ?? false;

        if (isThereLicenseForDepartments)
        {
            var availableResult = await CanGetUserDepartments(userSiteContract);
            if (availableResult.IsAuthenticated)
            {
                hasAccess = availableResult.IsAuthenticated || availableResult.IsMultipleUserSession;
            }
            else
            {
                // A failed check returns empty lists plus the login error fields, so the client
                // can show why the user was refused.
                var emptyResult = new LoginDepartmentsWithChildrenInfoContract
                {
                    DepartmentsTree = new List<LoginDepartmentWithChildrenContract>(),
                    Departments = new List<LoginDepartmentContract>(),
                    IsAnyDepartmentDefined = false,
                    LoginResult = new LoginResultContract
                    {
                        Token = string.Empty,
                        IsAuthenticated = false,
                        ErrorID = availableResult.ErrorID,
                        ErrorMessageKey = availableResult.GetErrorDisplayedForUser(),
                        ErrorTranslatedClientMessage = availableResult.GetErrorTranslatedClientMessage(),
                        IsLicenseScenarioCulExceeded = availableResult.IsLicenseScenarioCulExceeded
                    },
                };

                return emptyResult;
            }
        }

        return new LoginDepartmentsWithChildrenInfoContract
        {
            Departments = isThereLicenseForDepartments && hasAccess
                ? result.Departments
                : new List<LoginDepartmentContract>(),
            DepartmentsTree = isThereLicenseForDepartments && hasAccess
                ? result.DepartmentsTree
                : new List<LoginDepartmentWithChildrenContract>(),
            IsAnyDepartmentDefined =  hasAccess
                                      && result.IsAnyDepartmentDefined,
        };
    }

    /// <summary>
    /// Works like GetUserDepartmentsInfo but over every role-linked department of the site, not
    /// sorted by name and with no user, license or credential check.
    /// </summary>
    public async Task<LoginDepartmentsWithChildrenInfoContract> GetDepartmentsBySiteInfo(string site)
    {
        var isAny = true;
        var departments = (await GetDepartmentsBySite(site)).ToList();
        if (!departments.Any())
        {
            isAny = await _departmentStationRepository.AnyAsync(ds => ds.Site.Code.ToUpper() == site.ToUpper() && ds.DeleteDate == null);
        }

        var departmentsTree = _treeBuilderService.Build(departments);

        return new LoginDepartmentsWithChildrenInfoContract
        {
            DepartmentsTree = departmentsTree,
            Departments = departments,
            IsAnyDepartmentDefined = isAny,
        };
    }

    /// <summary>
    /// Issue time and both expiries come from one UtcNow reading. With a 15-minute token lifetime
    /// and a one-day refresh lifetime, a token issued at time T expires at T plus 15 minutes and
    /// its refresh token at T plus one day.
    /// </summary>
    private async Task<CreateTokenResultDto> CreateToken(User user, BaseClaimsContract contract)
    {
        var signingKey = _jwtConfigurationProvider.GetSigningKey();

        var issuedAt = DateTime.UtcNow;
        var expires = issuedAt.Add(_jwtConfigurationProvider.GetTokenLifetime());

        // CurrentRoleId is empty, and Roles holds every role available to the user for the chosen
        // station and resource.
        var claimsContract = new ClaimsWithSiteIdContract()
        {
            UserId = user.Id,
            UserName = user.Initials,
            CurrentRoleId = Guid.Empty,
            TypeOfUser = (int)user.TypeOfUser,
            AdministratorUserSubtype = (int?)user.AdministratorUserSubtype,
            Roles = await GetUserRoles(user, contract.DepartmentStationId, contract.ResourceId),

            ResourceId = contract.ResourceId,
            DepartmentStationId = contract.DepartmentStationId,
            SiteId = user.SiteId,
            SynchronizationClientName = contract.SynchronizationClientName,
            IsActiveDirectorySynchronizationClient = contract.IsActiveDirectorySynchronizationClient,
            BranemexAgentType = contract.BranemexAgentType,
            ConnectedServerName = contract.ConnectedServerName,
        };

        var refreshToken = _refreshTokenGenerationSubservice.Generate();
        var refreshTokenExpirationDate = issuedAt.Add(_jwtConfigurationProvider.GetRefreshTokenLifetime());

        // The refresh token is stored for the user before the access token is built; its expiry is
        // measured from the same issue time.
        _userRefreshTokenService.CreateForUser(user.Id, refreshToken, refreshTokenExpirationDate);

        var accessToken = _jwtSecurityTokenHandlerUtility.CreateAccessToken(claimsContract, issuedAt, expires, signingKey);

        return new CreateTokenResultDto()
        {
            AccessToken = accessToken,
            RefreshToken = refreshToken,
            Expires = expires,
#pragma warning disable SA1312
            AccessTokenClaims = claimsContract,
#pragma warning restore SA1312
        };
    }

    /// <summary>
    /// Delegates to the roles subservice, which takes the station and resource the user chose at
    /// login.
    /// </summary>
    private async Task<List<Guid>> GetUserRoles(User user, Guid? departmentStationId, Guid? resourceId)
    {
        return await _securityRolesSubservice.GetAvailableRolesForUser(user, departmentStationId, resourceId);
    }

    /// <summary>
    /// Only undeleted departments count, and the site code compares case-insensitively.
    /// </summary>
    public async Task<bool> IsAnyDepartmentInSiteAsync(string site)
    {
        var isAnyDepartment = await _departmentStationRepository.AnyAsync(ds => ds.Site.Code.ToUpper() == site.ToUpper() && !ds.DeleteDate.HasValue);

        return isAnyDepartment;
    }

    /// <summary>
    /// True only when the department exists, is not deleted and belongs to the site whose code
    /// matches case-insensitively.
    /// </summary>
    public async Task<bool> IsDepartmentInSiteAsync(Guid departmentId, string site)
    {
        var departmentInSite = await _departmentStationRepository.AnyAsync(
            ds => ds.Id == departmentId
                  && !ds.DeleteDate.HasValue
                  && ds.Site.Code.ToUpper() == site.ToUpper());

        return departmentInSite;
    }

    public async Task<bool> HasUserAnyDepartmentsAsync(string login, string site)
    {
        return await _usersDepartmentsSubservice.HasUserAnyDepartmentsAsync(login, site);
    }

    public async Task<bool> IsUserInDepartmentAsync(string login, Guid departmentId, string site)
    {
        return await _usersDepartmentsSubservice.IsUserInDepartmentAsync(login, departmentId, site);
    }

    public bool CheckIsActiveDirectoryAuthActive()
    {
        return _activeDirectoryConfiguration.CheckIsActiveDirectoryAuthActive();
    }

    /// <summary>
    /// True when initial data is not yet selected on a site whose configuration is not Client, or
    /// when no synchronization configuration exists. For example, a Client configuration with no
    /// initial data gives false, and a missing configuration gives true even when initial data is
    /// selected.
    /// </summary>
    private async Task<bool> IsConfigurationInProgress(Guid siteId, SynchronizationConfiguration synchronizationConfiguration)
    {
        var isInitialDataSelectorOpen = !await _initialDataService.IsInitialDataAlreadySelected(siteId)
            && synchronizationConfiguration?.ConfigurationType != SynchronizationRoleEnum.Client
                ? true
                : false;

        var isSynchronizationConfigured = synchronizationConfiguration != null;

        return isInitialDataSelectorOpen || !isSynchronizationConfigured;
    }

    /// <summary>
    /// A login with no station passes. With a station, the access subservice decides for the named
    /// client and mode, and a refusal is thrown with no flag beyond IsAuthenticated false.
    /// </summary>
    private async Task ValidateHasAccessToDepartment(LoginWrapperContract loginData, SynchronizationModeEnum synchronizationMode)
    {
        var hasAccessToDepartment = !loginData.DepartmentStationId.HasValue ||
                                    await _securitySynchronizationDepartmentAccessSubservice.HasAccessToDepartment(loginData.SynchronizationClientName, loginData.DepartmentStationId.Value, synchronizationMode);

        if (hasAccessToDepartment)
        {
            return;
        }

        _logger.Error("Synchronization client cannot access the department.");
        throw new AuthorizeUserException(new LoginAuthenticationUserResultContract
        {
            Token = string.Empty,
            IsAuthenticated = false,
            AuthenticationModel = new LoginAuthenticationResultContract
            {
                TypeOfUser = null,
                AdministratorUserSubtype = null
            }
        });
    }

    /// <summary>
    /// Main and synchronization administrators may log in with an invalid activation. Anyone else
    /// is refused, with HasLicenseExpired and IsInvalidLicenseActivation taken from the
    /// verification result.
    /// </summary>
    private async Task<LicenseActivationVerificationResult> ValidateLicense(User user)
    {
        var licenseActivationVerificationResult = await _licenseManager.GetLicenseActivationVerificationResult(true, user.Id);
        if (!licenseActivationVerificationResult.IsValid
            && !user.TypeOfUser.IsMainAdministrator(user.AdministratorUserSubtype)
            && !user.TypeOfUser.IsSynchronizationAdministrator(user.AdministratorUserSubtype))
        {
            _logger.Error("License is not valid: " + licenseActivationVerificationResult.VerificationError);

            throw new AuthorizeUserException(new LoginAuthenticationUserResultContract
            {
                Token = string.Empty,
                IsAuthenticated = false,
                HasLicenseExpired = licenseActivationVerificationResult.HasLicenseExpired,
                IsInvalidLicenseActivation = !licenseActivationVerificationResult.IsValid,
                AuthenticationModel = new LoginAuthenticationResultContract
                {
                    TypeOfUser = null,
                    AdministratorUserSubtype = null
                }
            });
        }

        return licenseActivationVerificationResult;
    }

    private async Task<(SynchronizationConfiguration synchronizationConfiguration, bool isConfigurationInProgress)> ValidateCompletionOfConfigurationProcess(User user)
    {
        var synchronizationConfiguration = await _synchronizationConfigurationRetrievingService.GetLatestConfiguration();

        var isConfigurationInProgress = await IsConfigurationInProgress(user.SiteId, synchronizationConfiguration);
        // Viewers are cleared before the administrator check, so their result never shows
        // configuration in progress.
        if (user.TypeOfUser.Is(TypeOfUserEnum.Viewer))
        {
            isConfigurationInProgress = false;
        }

        if (isConfigurationInProgress
            && !user.TypeOfUser.IsMainAdministrator(user.AdministratorUserSubtype)
            && !user.TypeOfUser.IsSynchronizationAdministrator(user.AdministratorUserSubtype))
        {
            _logger.Error("Configuration process is not finished");

            throw new AuthorizeUserException(new LoginAuthenticationUserResultContract
            {
                Token = string.Empty,
                IsAuthenticated = false,
                IsConfigurationInProgress = true,
                AuthenticationModel = new LoginAuthenticationResultContract
                {
                    TypeOfUser = null,
                    AdministratorUserSubtype = null
                }
            });
        }

        return (synchronizationConfiguration, isConfigurationInProgress);
    }

    /// <summary>
    /// Throws when IsLicenseScenarioCulEntirelyUsed reports the scenario CUL used up for this
    /// user's type and site. Unlike the other refusals, the thrown result keeps the user type, the
    /// license and its ScenarioCul, so the client can show which limit was reached.
    /// </summary>
    private async Task ValidateLicenseScenarioCul(User user, License userLicense, LicenseActivationVerificationResult licenseActivationVerificationResult)
    {
        var shouldRedirect = await _licenseCulVerificationService.IsLicenseScenarioCulEntirelyUsed(user.TypeOfUser, userLicense, user.SiteId, user.Id);

        if (shouldRedirect)
        {
            throw new AuthorizeUserException(new LoginAuthenticationUserResultContract
            {
                Token = string.Empty,
                IsAuthenticated = false,
                IsLicenseScenarioCulExceeded = true,
                LicenseScenarioCul = userLicense.ScenarioCul,
                AuthenticationModel = new LoginAuthenticationResultContract
                {
                    TypeOfUser = user.TypeOfUser,
                    AdministratorUserSubtype = user.AdministratorUserSubtype,
                    License = new LicenseBasicContract(userLicense, licenseActivationVerificationResult.IsValid)
                }
            });
        }
    }

    /// <summary>
    /// Returns false unless the license for an unknown user reports IsAllLevels. In that case the
    /// user found by initials and site code must have one of six scenario levels: Admin,
    /// CADInvestigator, Controller, MSTR, NonCADInvestigator or Supervisor.
    /// </summary>
    public async Task<bool> CanSkipDepartmentValidationAsync(string login, string site)
    {
        var licence = await _licenseManager.GetLicenseForUnknownUser();

        if (licence is not { IsAllLevels: true })
        {
            return false;
        }

        var predicate = (Expression<Func<User, bool>>)(u => u.Initials.ToUpper() == login.ToUpper() &&
                                                             u.Site.Code.ToUpper() == site.ToUpper());

        var user = await _dbContext.User
            .Include(a => a.Site)
            .FirstOrDefaultAsync(predicate);

        return user.LicenseScenarioLevel is
            ScenarioLevelEnum.Admin
            or ScenarioLevelEnum.CADInvestigator
            or ScenarioLevelEnum.Controller
            or ScenarioLevelEnum.MSTR
            or ScenarioLevelEnum.NonCADInvestigator
            or ScenarioLevelEnum.Supervisor;
    }

    /// <summary>
    /// Finds the user whose Email equals the external id and returns null when there is none.
    /// Otherwise it builds the login details from the user's initials and site code, and the
    /// department data through GetUserDepartmentsInfoWithCheckingLicenseAndAuthUser, which runs
    /// AuthorizeUser when departments are licensed.
    /// </summary>
    public async Task<LoginExternalDetailsContract> GetLoginDetailsByExternalId(string externalUserId)
    {
        var user = await _dbContext.User
            .Where(u => u.Email == externalUserId)
            .Include(sitedEntity => sitedEntity.Site)
            .FirstOrDefaultAsync();

        if (user == null)
        {
            return null;
        }

        var contract = new UserSiteWrapperContract(new ExternalIdentityProviderLoginContract
        {
            Login = user.Initials,
            ExternalUserId = externalUserId,
            Site = user.Site.Code,
        });

        return new LoginExternalDetailsContract
        {
            UserId = user.Id,
            SiteCode = user.Site.Code,
            Login = user.Initials,
            LoginDetails = new LoginExtendedDetailsContract(user.TypeOfUser),
            DepartmentsData = await GetUserDepartmentsInfoWithCheckingLicenseAndAuthUser(contract)
        };
    }

    /// <summary>
    /// Unlike the departments-only variant, the credentials are checked whatever the license says.
    /// Departments are filled only when licensed, while resource types, resource roles and
    /// resources always come from the user's own assignments.
    /// </summary>
    public async Task<LoginResourcesAndDepartmentsWithChildrenInfoContract> GetUserResourcesAndDepartmentsInfoWithCheckingLicenseAndAuthUser(UserSiteWrapperContract userSiteContract)
    {
        var license = await _licenseManager.GetLicense(userSiteContract.Login);
        var isThereLicenseForDepartments = license?.Features?.Departments ?? false;

        var checkLicenseResultContract = await CanGetUserDepartments(userSiteContract);

        // A failed check returns empty lists for every part plus the login error fields, and no
        // further queries run.
        if (checkLicenseResultContract.IsAuthenticated == false)
        {
            return new LoginResourcesAndDepartmentsWithChildrenInfoContract
            {
                DepartmentsTree = new List<LoginDepartmentWithChildrenContract>(),
                Departments = new List<LoginDepartmentContract>(),
                IsAnyDepartmentDefined = false,
                Resources = new List<LoginResourceContract>(),
                ResourceTypes = new List<LoginResourceTypeContract>(),
                LoginResult = new LoginResultContract
                {
                    Token = string.Empty,
                    IsAuthenticated = false,
                    ErrorID = checkLicenseResultContract.ErrorID,
                    ErrorMessageKey = checkLicenseResultContract.GetErrorDisplayedForUser(),
                    ErrorTranslatedClientMessage = checkLicenseResultContract.GetErrorTranslatedClientMessage(),
                    IsLicenseScenarioCulExceeded = checkLicenseResultContract.IsLicenseScenarioCulExceeded
                },
            };
        }

        var result = new LoginResourcesAndDepartmentsWithChildrenInfoContract();

        if (isThereLicenseForDepartments)
        {
            var departmentsUserInfoContract = await GetUserDepartmentsInfo(userSiteContract);

            result.Departments = departmentsUserInfoContract.Departments;
            result.DepartmentsTree = departmentsUserInfoContract.DepartmentsTree;
            result.IsAnyDepartmentDefined = departmentsUserInfoContract.IsAnyDepartmentDefined;
        }

        // Reads the active user of the site without tracking, together with their resource roles,
        // resource types and the stations linked to those types.
        var user = _userRepository.GetMany(u => u.Initials.ToUpper() == userSiteContract.Login.ToUpper() && !u.AccountDeactivated
                                                && u.Site.Code.ToUpper() == userSiteContract.Site.ToUpper())
            .Include(u => u.UserResourceRoles).ThenInclude(r => r.Role)
            .Include(u => u.UserResourceTypes).ThenInclude(urt => urt.ResourceType)
            .Include(u => u.ResourceTypeDepartmentStations)
            .Include(u => u.Site)
            .AsNoTracking()
            .FirstOrDefault();

        result.ResourceTypes = user.UserResourceTypes.Select(r => new LoginResourceTypeContract
        {
            Id = r.ResourceType.Id,
            Name = r.ResourceType.Description
        });

        var departmentIds = user.ResourceTypeDepartmentStations.Select(r => r.DepartmentStationId).ToList();
        var resourceTypeIds = result.ResourceTypes.Select(r => r.Id).ToList();

        result.ResourceRoles = user.UserResourceRoles.Select(r => new LoginResourceRoleContract
        {
            Id = r.RoleId,
            Name = r.Role.Name
        });

        // A resource is offered only when its type is one of the user's resource types and its
        // department is one of the user's stations; if either list is empty, no query runs. For
        // example, types {A} and stations {D1, D2} give only resources of type A in D1 or D2.
        if (resourceTypeIds.Count == 0 || departmentIds.Count == 0)
            result.Resources = new List<LoginResourceContract>();
        else
        {
            var resources = _resourceRepository.GetMany(r => r.ResourceTypeId.HasValue && r.DepartmentId.HasValue && resourceTypeIds.Contains(r.ResourceTypeId.Value) && departmentIds.Contains(r.DepartmentId.Value))
                .AsNoTracking()
                .ToList();
            result.Resources = resources.Select(r => new LoginResourceContract
            {
                Id = r.Id,
                Name = r.Name,
                ResourceTypeId = r.ResourceTypeId,
                DepartmentId = r.DepartmentId
            });
        }

        return result;
    }
    
    /// <summary>
    /// Runs synchronously and finds the active user by initials only, across all sites. It returns
    /// true when the resource has one of the user's resource types and sits in the given
    /// department.
    /// </summary>
    public bool CheckResourceValidationAsync(Guid resourceId, string username, Guid departmentId)
    {
        var user = _userRepository.GetMany(u => u.Initials.ToUpper() == username.ToUpper() && !u.AccountDeactivated)
            .Include(u => u.UserResourceTypes).AsNoTracking()
            .FirstOrDefault();

        var resourceTypeIds = user.UserResourceTypes.Select(r => r.ResourceTypeId).ToList();
        var resources = _resourceRepository.GetMany(r => resourceTypeIds.Contains(r.ResourceTypeId.Value))
            .AsNoTracking();

        var result = resources.Any(r => resourceId == r.Id && r.DepartmentId == departmentId);

        return result;
    }

    /// <summary>
    /// Builds the same departments and resources as the license-checking variant, but with no
    /// credential or license check, with departments always included, and with the user matched by
    /// initials on any site.
    /// </summary>
    public async Task<LoginResourcesAndDepartmentsWithChildrenInfoContract> GetUserResourcesAndDepartmentsInfo(UserSiteWrapperContract userSiteContract)
    {
        var result = new LoginResourcesAndDepartmentsWithChildrenInfoContract();

        var departmentsContract = await GetUserDepartmentsInfo(userSiteContract);

        result.Departments = departmentsContract.Departments;
        result.DepartmentsTree = departmentsContract.DepartmentsTree;
        result.IsAnyDepartmentDefined = departmentsContract.IsAnyDepartmentDefined;

        var user = _userRepository.GetMany(u => u.Initials.ToUpper() == userSiteContract.Login.ToUpper() && !u.AccountDeactivated)
            .Include(u => u.UserResourceRoles).ThenInclude(r => r.Role)
            .Include(u => u.UserResourceTypes).ThenInclude(urt => urt.ResourceType)
            .Include(u => u.ResourceTypeDepartmentStations)
            .Include(u => u.Site)
            .AsNoTracking()
            .FirstOrDefault();

        result.ResourceTypes = user.UserResourceTypes.Select(r => new LoginResourceTypeContract
        {
            Id = r.ResourceType.Id,
            Name = r.ResourceType.Description
        });

        var departmentIds = user.ResourceTypeDepartmentStations.Select(r => r.DepartmentStationId).ToList();
        var resourceTypeIds = result.ResourceTypes.Select(r => r.Id).ToList();

        result.ResourceRoles = user.UserResourceRoles.Select(r => new LoginResourceRoleContract
        {
            Id = r.RoleId,
            Name = r.Role.Name
        });

        if (resourceTypeIds.Count == 0 || departmentIds.Count == 0) result.Resources = new List<LoginResourceContract>();
        else
        {
            var resources = _resourceRepository.GetMany(r => r.ResourceTypeId.HasValue && r.DepartmentId.HasValue && resourceTypeIds.Contains(r.ResourceTypeId.Value) && departmentIds.Contains(r.DepartmentId.Value))
                .AsNoTracking()
                .ToList();
            result.Resources = resources.Select(r => new LoginResourceContract
            {
                Id = r.Id,
                Name = r.Name,
                ResourceTypeId = r.ResourceTypeId,
                DepartmentId = r.DepartmentId
            });
        }

        return result;
    }
}
