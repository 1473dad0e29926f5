/*
 * Resolves a Windows identity login and site code into login details for an Active Directory user,
 * and creates or updates the local user record when the site's synchronization role allows it.
 * GetLoginActiveDirectoryDetailsAsync parses the login, then GetAndMapUserActiveDirectoryData runs
 * a staged validation that returns at the first failed check. It then reads the user's cached
 * directory data and groups under a site impersonation and maps the groups to a user type, roles
 * and departments. Saving through the user service happens only inside an impersonation built from
 * synchronization site claims. When no active mapped user results, a diagnostic message covering
 * every check and mapping outcome is logged, and a contract carrying only the failure flags is
 * returned.
 */
using Common;
using Common.Enums.EntityEnums;
using Common.Logging;
using Common.Security;
using DomainModel.Security;
using DomainServices.Contracts.Administration.Users.Form;
using DomainServices.Contracts.Security;
using DomainServices.Dto.Administration.ActiveDirectory;
using DomainServices.Dto.Security.ActiveDirectory;
using DomainServices.Interfaces.Administration.Users;
using DomainServices.Interfaces.Security;
using DomainServices.Interfaces.Security.ActiveDirectory;
using DomainServices.Interfaces.Synchronization;
using DomainServices.Interfaces.Synchronization.Internal;

using System;
using System.Linq;
using System.Text;
using System.Threading.Tasks;

namespace DomainServices.Services.Security.ActiveDirectory;

public class ActiveDirectoryLoginDetailsService
    (ILogger logger,
    IUserService userService,
    ISecurityContextProvider securityContextProvider,
    ISynchronizationSiteClaimsProvider synchronizationSiteClaimsProvider,
    ISynchronizationSettingsService synchronizationSettingsService,
    IActiveDirectorySubservice activeDirectorySubservice,
    IActiveDirectoryStoreSubservice activeDirectoryStoreSubservice,
    IActiveDirectoryLoginParser activeDirectoryLoginParser,
    IActiveDirectoryConfiguration activeDirectoryConfiguration,
    IActiveDirectoryUserTypeMappingSubservice activeDirectoryUserTypeMappingSubservice) : IActiveDirectoryLoginDetailsService
{
    /// <summary>
    /// Builds claims that hold only the site id and runs the delegate inside the impersonation
    /// scope, which is disposed once the delegate returns.
    /// </summary>
    private T RunImpersonated<T>(Guid siteId,
        Func<T> action)
    {
        var claims = new ClaimsWithSiteIdContract { SiteId = siteId };

        using (securityContextProvider.Impersonate(claims))
        {
            return action();
        }
    }

    /// <summary>
    /// Returns true only for the Client and NoSynchronization roles; any other role returns false,
    /// which makes the user record read-only here.
    /// </summary>
    private bool CanUserBeSyncedOrSyncIsNotNeeded()
    {
        var syncRole = synchronizationSettingsService.GetSynchronizationRole();

        return syncRole == SynchronizationRoleEnum.Client ||
            syncRole == SynchronizationRoleEnum.NoSynchronization;
    }

    /// <summary>
    /// Sets the flags in order and returns at the first failed step, so flags for later steps keep
    /// whatever value the result object starts with. For example, an empty DomainLogin sets
    /// AreParsedCredentialsValid to false, and no directory or configuration call is made.
    /// </summary>
    private async Task<ActiveDirectoryLoginInfoValidationResult> ValidateActiveDirectoryLoginInfo(
        ActiveDirectoryLoginInfoDto activeDirectoryLoginInfo)
    {
        var result = new ActiveDirectoryLoginInfoValidationResult
        {
            AreParsedCredentialsValid = !activeDirectoryLoginInfo.DomainName.IsNullOrEmpty() &&
                                        !activeDirectoryLoginInfo.DomainLogin.IsNullOrEmpty(),
        };

        if (!result.AreParsedCredentialsValid)
        {
            return result;
        }

        // Reads the domain configured for the login's site so the parsed domain can be checked
        // against it.
        string siteDomainName = await activeDirectoryConfiguration.GetActiveDirectoryDomainName(activeDirectoryLoginInfo.SiteId);

        result.IsSiteDomainEqual = activeDirectoryLoginParser.CheckAreEqualAndNotEmpty(siteDomainName, activeDirectoryLoginInfo.DomainName);

        if (!result.IsSiteDomainEqual)
        {
            return result;
        }

        // The directory store lookup runs under a site-only impersonation. The connection-problem
        // flag is copied alongside the user flag, so a caller can still report it when the user is
        // not found.
        var checkUserResult = await RunImpersonated(activeDirectoryLoginInfo.SiteId, () => activeDirectoryStoreSubservice.IsActiveDirectoryUser(activeDirectoryLoginInfo.DomainLogin));

        result.IsActiveDirectoryUser = checkUserResult.IsActiveDirectoryUser;
        result.IsActiveDirectoryConnectionProblem = checkUserResult.IsActiveDirectoryConnectionProblem;

        if (!result.IsActiveDirectoryUser)
        {
            return result;
        }

        var canBeSynced = CanUserBeSyncedOrSyncIsNotNeeded();

        // Without sync permission, only a login already linked to a local user (UserId set) may
        // proceed. For example, with a role other than Client or NoSynchronization and a null
        // UserId, IsNotConnectedToMaster becomes true and validation stops here.
        result.IsNotConnectedToMaster = !canBeSynced && !activeDirectoryLoginInfo.UserId.HasValue;

        if (result.IsNotConnectedToMaster)
        {
            return result;
        }

        result.IsValid = true;
        // A valid user on a site that may not sync reaches this point only with a UserId, and gets
        // CanUpdateUser false, so its record is read but never saved.
        result.CanUpdateUser = canBeSynced;

        return result;
    }

    private async Task<ActiveDirectoryUserMappingResultDto> GetAndMapUserActiveDirectoryData(ActiveDirectoryLoginInfoDto activeDirectoryLoginInfoDto)
    {
        var validationResult = await ValidateActiveDirectoryLoginInfo(activeDirectoryLoginInfoDto);

        var result = new ActiveDirectoryUserMappingResultDto
        {
            ActiveDirectoryLoginInfoDto = activeDirectoryLoginInfoDto,
            ActiveDirectoryLoginInfoValidationResult = validationResult,
        };

        // An invalid login returns with no user contract, which the public method treats as a
        // failed login.
        if (!validationResult.IsValid)
        {
            return result;
        }

        // Cached user data and directory groups are fetched in two separate impersonated calls.
        // Both feed the contract, and the groups also drive the user type mapping below.
        var activeDirectoryUserCacheInfoDto = await RunImpersonated(
            activeDirectoryLoginInfoDto.SiteId,
            () => activeDirectoryStoreSubservice.GetActiveDirectoryUserCacheInfoDto(activeDirectoryLoginInfoDto.DomainLogin));

        var userAdGroups = await RunImpersonated(
            activeDirectoryLoginInfoDto.SiteId,
            () => activeDirectoryStoreSubservice.GetUserGroups(activeDirectoryLoginInfoDto.DomainLogin));

        // The returned contract may lack an Id, which later decides between Edit and Add.
        UserFormInputContract userContract = await activeDirectorySubservice.GetOrCreateUserContract(
            activeDirectoryLoginInfoDto,
            userAdGroups,
            activeDirectoryUserCacheInfoDto);

        if (validationResult.CanUpdateUser)
        {
            // Saving uses the synchronization claims for the site rather than the site-only claims
            // used for directory reads.
            var claims = await synchronizationSiteClaimsProvider.GetClaims(activeDirectoryLoginInfoDto.SiteId);

            using (securityContextProvider.Impersonate(claims))
            {
                var userTypeDto = await activeDirectoryUserTypeMappingSubservice.GetUserTypeInfo(userContract.Id, userAdGroups);

                // A login with no linked user whose groups cannot be assigned a type stops here
                // without a contract, so it is never created. The type info is kept only so the
                // log can show why.
                if (!activeDirectoryLoginInfoDto.UserId.HasValue &&
                    !userTypeDto.CanBeAssigned)
                {
                    result.UserTypeInfoDto = userTypeDto;

                    return result;
                }

                userContract.TypeOfUserEnum = userTypeDto.UserType;
                userContract.AdministratorUserSubtype = userTypeDto.AdministratorUserSubtype;
                userContract.Roles = userTypeDto.Roles;
                userContract.Departments = userTypeDto.Departments;

                // A manual deactivation (deactivated, not automatically) is left untouched. Only
                // active or automatically deactivated accounts have the flag recomputed. For
                // example, an automatically deactivated user whose groups now map gets
                // CanBeAssigned true, so both flags become false and the account is reactivated.
                if (!userContract.AccountDeactivated ||
                    userContract.IsAccountDeactivatedAutomatically)
                {
                    userContract.AccountDeactivated = !userTypeDto.CanBeAssigned;
                    userContract.IsAccountDeactivatedAutomatically = userContract.AccountDeactivated;
                }

                // An Id on the contract means the user exists and is edited; otherwise it is
                // added.
                if (userContract.Id.HasValue)
                {
                    await userService.Edit(userContract);
                }
                else
                {
                    await userService.Add(userContract);
                }
            }
        }

        // The contract is exposed for a linked user even when it was not saved (CanUpdateUser
        // false), and for any user that went through the update block above.
        if (activeDirectoryLoginInfoDto.UserId.HasValue || validationResult.CanUpdateUser)
        {
            result.UserFormInputContract = userContract;
        }

        return result;
    }

    /// <summary>
    /// Builds one multi-line message and logs it at Info level, adding each section only when its
    /// data is present.
    /// </summary>
    private async Task LogActiveDirectoryUserMappingInfo(string windowsIdentityLogin, string siteCode, ActiveDirectoryUserMappingResultDto userMappingResult)
    {
        var sb = new StringBuilder();

        sb.AppendLine($"ActiveDirectory unable to get details for windowsIdentityLogin: {windowsIdentityLogin}, siteCode: {siteCode}.");

        if (userMappingResult.ActiveDirectoryLoginInfoValidationResult is not null)
        {
            sb.AppendLine($"AreParsedCredentialsValid: {userMappingResult.ActiveDirectoryLoginInfoValidationResult.AreParsedCredentialsValid}, " +
                $"IsSiteDomainEqual: {userMappingResult.ActiveDirectoryLoginInfoValidationResult.IsSiteDomainEqual}, " +
                $"IsActiveDirectoryUser: {userMappingResult.ActiveDirectoryLoginInfoValidationResult.IsActiveDirectoryUser}, " +
                $"IsActiveDirectoryConnectionProblem: {userMappingResult.ActiveDirectoryLoginInfoValidationResult.IsActiveDirectoryConnectionProblem}, " +
                $"IsNotConnectedToMaster: {userMappingResult.ActiveDirectoryLoginInfoValidationResult.IsNotConnectedToMaster}, " +
                $"CanUpdateUser: {userMappingResult.ActiveDirectoryLoginInfoValidationResult.CanUpdateUser}.");
        }

        // The validation result is always set by GetAndMapUserActiveDirectoryData. Directory
        // details are queried again only when the login parsed into a domain and a login, since
        // those values are needed for the lookups.
        if (userMappingResult.ActiveDirectoryLoginInfoDto is not null && userMappingResult.ActiveDirectoryLoginInfoValidationResult.AreParsedCredentialsValid)
        {
            var adDomainName = await activeDirectoryConfiguration.GetActiveDirectoryDomainName(userMappingResult.ActiveDirectoryLoginInfoDto.SiteId);

            var cacheLogInfo = await RunImpersonated(
                userMappingResult.ActiveDirectoryLoginInfoDto.SiteId,
                () => activeDirectoryStoreSubservice.GetActiveDirectoryLogInfo(userMappingResult.ActiveDirectoryLoginInfoDto.DomainLogin));

            var mappingLogInfo = await activeDirectorySubservice.GetActiveDirectoryMappingsLogInfoDto(
                userMappingResult.ActiveDirectoryLoginInfoDto.SiteId,
                cacheLogInfo.CachedUserGroups);

            // Group lists are joined with a pipe character, and a null list is written as an empty
            // value rather than failing.
            sb.AppendLine($"DomainName: {adDomainName}, " +
                $"IsAnyUserCached: {cacheLogInfo.IsAnyUserCached}, " +
                $"IsAnyGroupCached: {cacheLogInfo.IsAnyGroupCached}, " +
                $"CachedUserGroups: {string.Join("|", cacheLogInfo.CachedUserGroups?.Select(x => x.Name) ?? Enumerable.Empty<string>())}, " +
                $"IsAnyRoleMapped: {mappingLogInfo.IsAnyRoleMapped}, " +
                $"IsAnyDepartmentStationMapped: {mappingLogInfo.IsAnyDepartmentStationMapped}, " +
                $"MappedUserGroups: {string.Join("|", mappingLogInfo.MappedUserGroups?.Select(x => x.Name) ?? Enumerable.Empty<string>())}.");
        }

        // Present only when a new login was stopped because its groups could not be assigned a
        // user type.
        if (userMappingResult.UserTypeInfoDto is not null)
        {
            sb.AppendLine($"UserType to set: {userMappingResult.UserTypeInfoDto.UserType}, " +
                $"AdministratorUserSubtype: {userMappingResult.UserTypeInfoDto.AdministratorUserSubtype}, " +
                $"AnyRoles: {userMappingResult.UserTypeInfoDto.Roles.Any()}, " +
                $"AnyDepartments: {userMappingResult.UserTypeInfoDto.Departments.Any()}.");
        }

        // Shows the mapped contract, including the deactivation flags that make a mapped user fail
        // login.
        if (userMappingResult.UserFormInputContract is not null)
        {
            sb.AppendLine($"Initials: {userMappingResult.UserFormInputContract.Initials}, " +
                $"TypeOfUserEnum: {userMappingResult.UserFormInputContract.TypeOfUserEnum}, " +
                $"AdministratorUserSubtype: {userMappingResult.UserFormInputContract.AdministratorUserSubtype}, " +
                $"AccountDeactivated: {userMappingResult.UserFormInputContract.AccountDeactivated}, " +
                $"IsAccountDeactivatedAutomatically: {userMappingResult.UserFormInputContract.IsAccountDeactivatedAutomatically}, " +
                $"LoginBypassActiveDirectory: {userMappingResult.UserFormInputContract.LoginBypassActiveDirectory}.");
        }

        logger.Info(sb.ToString());
    }

    /// <summary>
    /// Entry point: parses the login for the site, maps and possibly saves the user, then builds
    /// the login contract from the mapped user.
    /// </summary>
    public async Task<LoginActiveDirectoryDetailsContract> GetLoginActiveDirectoryDetailsAsync(
        string windowsIdentityLogin,
        string siteCode)
    {
        var activeDirectoryLoginInfoDto = await activeDirectorySubservice.GetActiveDirectoryLoginInfo(windowsIdentityLogin, siteCode);

        var userMappingResult = await GetAndMapUserActiveDirectoryData(activeDirectoryLoginInfoDto);

        // A login succeeds only with a mapped contract whose account is not deactivated. A null
        // contract or a deactivated account both count as failure.
        var isActiveMappedUser = userMappingResult.UserFormInputContract is not null &&
                                 !userMappingResult.UserFormInputContract.AccountDeactivated;

        if (!isActiveMappedUser)
        {
            // Diagnostics are logged only on the failure path, so successful logins add no extra
            // log entry.
            await LogActiveDirectoryUserMappingInfo(windowsIdentityLogin, siteCode, userMappingResult);

            // IsActiveDirectoryUser is always false here. The connection and master flags let the
            // caller tell a directory outage apart from an unknown user.
            return new LoginActiveDirectoryDetailsContract
            {
                IsActiveDirectoryUser = isActiveMappedUser,
                IsActiveDirectoryConnectionProblem = userMappingResult.ActiveDirectoryLoginInfoValidationResult.IsActiveDirectoryConnectionProblem,
                IsNotConnectedToMaster = userMappingResult.ActiveDirectoryLoginInfoValidationResult.IsNotConnectedToMaster,
            };
        }

        // The full login is built from the parsed domain and login name, not from the raw Windows
        // identity string.
        var fullAdLogin = activeDirectoryLoginParser.PrepareFullActiveDirectoryLogin(userMappingResult.ActiveDirectoryLoginInfoDto.DomainName, userMappingResult.ActiveDirectoryLoginInfoDto.DomainLogin);

        // The local login is the user's Initials on the parsed site code.
        // IsOnlyActiveDirectoryUser is taken from the contract's LoginBypassActiveDirectory flag.
        return new LoginActiveDirectoryDetailsContract
        {
            IsActiveDirectoryUser = isActiveMappedUser,
            IsOnlyActiveDirectoryUser = userMappingResult.UserFormInputContract.LoginBypassActiveDirectory,
            ActiveDirectoryLogin = userMappingResult.UserFormInputContract.ActiveDirectoryLogin,
            FullActiveDirectoryLogin = fullAdLogin,
            TypeOfUser = userMappingResult.UserFormInputContract.TypeOfUserEnum,
            AdministratorUserSubtype = userMappingResult.UserFormInputContract.AdministratorUserSubtype,
            LoginInfo = new LoginContract
            {
                Login = userMappingResult.UserFormInputContract.Initials,
                Site = userMappingResult.ActiveDirectoryLoginInfoDto.SiteCode,
            },
        };
    }
}
