/*
 * Decides per call whether an Active Directory login-related request runs locally or is forwarded
 * to the master instance over internal communication. Forwarding happens only when this instance's
 * synchronization role is Client and it is currently connected. Each public method passes the
 * shared generic helper three things: its API path, a factory for the request body, and a delegate
 * to the local service. On the forwarding path, a non-success result or an exception is logged and
 * turned into an empty response. Such a failure never falls back to local handling. The class
 * keeps no mutable state between calls.
 */
using System;
using System.Threading.Tasks;
using Common.Enums;
using Common.Enums.EntityEnums;
using Common.Logging;
using DomainServices.Contracts.InternalCommunication;
using DomainServices.Contracts.Security;
using DomainServices.Interfaces.Security;
using DomainServices.Interfaces.Synchronization;
using DomainServices.Interfaces.Synchronization.Internal;
using DomainServices.Services.InternalCommunication;

namespace DomainServices.Services.Security.ActiveDirectory;

public class ActiveDirectoryAuthorizationProxyService : Interfaces.Security.ActiveDirectory.IActiveDirectoryAuthorizationProxyService
{
    /// <summary>
    /// Relative API paths posted to on the master, one for each public method.
    /// </summary>
    private static string LoginDetailsRequestPath = "api/auth/active-directory/login-ad-details";
    private static string LoginUserPath = "api/auth/active-directory/login";
    private static string LoginUserDepartmentsPath = "api/auth/active-directory/user-departments";

    private readonly ILogger logger;
    private readonly ISecurityService securityService;
    private readonly ILoginService loginService;
    private readonly ISynchronizationInternalClientProvider synchronizationInternalClientProvider;
    private readonly ISynchronizationSettingsService synchronizationSettingsService;
    private readonly ISynchronizationClientConnectionStateService synchronizationStateService;
    private readonly ISynchronizationClientSynchronizationModeSubservice synchronizationClientSynchronizationModeSubservice;
    private readonly IActiveDirectoryLoginDetailsService activeDirectoryLoginDetailsService;

    public ActiveDirectoryAuthorizationProxyService(
        ILogger logger,
        ISecurityService securityService,
        ILoginService loginService,
        ISynchronizationInternalClientProvider synchronizationInternalClientProvider,
        ISynchronizationSettingsService synchronizationSettingsService,
        ISynchronizationClientConnectionStateService synchronizationStateService,
        ISynchronizationClientSynchronizationModeSubservice synchronizationClientSynchronizationModeSubservice,
        IActiveDirectoryLoginDetailsService activeDirectoryLoginDetailsService)
    {
        this.logger = logger;
        this.securityService = securityService;
        this.loginService = loginService;
        this.synchronizationInternalClientProvider = synchronizationInternalClientProvider;
        this.synchronizationSettingsService = synchronizationSettingsService;
        this.synchronizationStateService = synchronizationStateService;
        this.synchronizationClientSynchronizationModeSubservice = synchronizationClientSynchronizationModeSubservice;
        this.activeDirectoryLoginDetailsService = activeDirectoryLoginDetailsService;
    }

    /// <summary>
    /// Both conditions must hold, so a disconnected client, a master or any other role handles the
    /// request locally.
    /// </summary>
    private bool ShouldSendToMaster()
        => synchronizationSettingsService.GetSynchronizationRole() == SynchronizationRoleEnum.Client
            && synchronizationStateService.IsConnected();

    /// <summary>
    /// createRequest is invoked only on the forwarding path, so no request contract is built when
    /// the call is handled locally.
    /// </summary>
    private async Task<TResponse> HandleRequestDirectlyOrSendToMaster<TRequest, TResponse>(
        string apiPath,
        Func<TRequest> createRequest,
        Func<Task<TResponse>> directHandle)
        where TRequest : class
        where TResponse : class, new()
    {
        if (ShouldSendToMaster())
        {
            try
            {
                // Request creation sits inside the try, so a throwing factory is logged like a
                // transport failure rather than propagated.
                var request = createRequest();
                var comm = this.synchronizationInternalClientProvider.GetInternalCommunicationClient();
                var clientResult = await comm.SendPostAsync<TRequest, TResponse>(apiPath, request);
                if (clientResult.IsSuccess)
                {
                    return clientResult.Response;
                }

                // A non-success result is logged and then falls through to the empty default
                // response below.
                logger.Error(clientResult.Error);

            }
            catch (Exception e)
            {
                logger.Error(e);
            }

            // The new() constraint allows an empty TResponse with default property values to be
            // returned in place of throwing, whether the send failed or threw.
            return new TResponse();
        }
        else
        {
            // The local path has no try/catch, so exceptions from the local services reach the
            // caller unchanged.
            return await directHandle();
        }

    }

    public async Task<LoginActiveDirectoryDetailsContract> GetLoginActiveDirectoryDetailsAsync(string windowsIdentityLogin, string siteCode)
        => await HandleRequestDirectlyOrSendToMaster<LoginActiveDirectoryDetailsRequestContract, LoginActiveDirectoryDetailsContract>(
            LoginDetailsRequestPath,
            () => new LoginActiveDirectoryDetailsRequestContract(windowsIdentityLogin, siteCode),
            () => this.activeDirectoryLoginDetailsService.GetLoginActiveDirectoryDetailsAsync(windowsIdentityLogin, siteCode));

    /// <summary>
    /// The unwrapped contract is posted to the master as is, while the local call wraps it in
    /// UserSiteWrapperContract.
    /// </summary>
    public async Task<LoginDepartmentsWithChildrenInfoContract> GetUserDepartmentsInfoWithCheckingLicenseAndAuthUser(ActiveDirectoryUserSiteContract userSiteContract)
        => await HandleRequestDirectlyOrSendToMaster<ActiveDirectoryUserSiteContract, LoginDepartmentsWithChildrenInfoContract>(
            LoginUserDepartmentsPath,
            () => userSiteContract,
            () => securityService.GetUserDepartmentsInfoWithCheckingLicenseAndAuthUser(new UserSiteWrapperContract(userSiteContract)));

    /// <summary>
    /// As above, the raw login contract is forwarded, but it is wrapped in LoginWrapperContract for
    /// the local login service.
    /// </summary>
    public async Task<LoginResultContract> LoginUser(ActiveDirectoryLoginContract loginContract)
        => await HandleRequestDirectlyOrSendToMaster<ActiveDirectoryLoginContract, LoginResultContract>(
            LoginUserPath,
            () => loginContract,
            () => loginService.LoginUser(new LoginWrapperContract(loginContract)));
}
