/*
 * Produces ArcGIS access data for the web client and tests ArcGIS connections for three connection
 * targets: Enterprise single sign-on, Enterprise user credentials and ArcGIS Online. Each token
 * path starts from the site's ArcGIS settings and overlays a user's or department's account name,
 * encrypted password and salt when that account names a user. It then resolves and checks the
 * server URL, and either reuses a token credential cached in the runtime's shared
 * AuthenticationManager or generates a new one and adds it there. Failures in the network steps
 * are logged and returned as contracts with a false success flag. Refreshing under the IWA
 * authentication type briefly shares an NTLM credential cache with a static request hook through
 * an instance field.
 */
namespace MiviZo.ArcgisTokenService
{
    #region

    using System;
    using System.Linq;
    using System.Net;
    using System.Net.Http;
    using System.Threading.Tasks;
    using Common.Encryption;
    using Common.Enums;
    using Common.Extensions;
    using Common.Logging;
    using DomainModel.Enums;
    using DomainServices.Contracts.Administration.ArcGis;
    using DomainServices.Contracts.Common;
    using DomainServices.Contracts.Maps;
    using DomainServices.Security.Sessions;
    using DomainServices.Settings.Departments;
    using DomainServices.Settings.Shared;
    using DomainServices.Settings.Sites;
    using DomainServices.Settings.Users;
    using Esri.ArcGISRuntime.Http;
    using Esri.ArcGISRuntime.Security;
    using AuthenticationManager = Esri.ArcGISRuntime.Security.AuthenticationManager;
    using Microsoft.AspNetCore.Http;
    using Microsoft.Extensions.Configuration;

    #endregion

    public class ArcgisTokenService : IArcgisTokenService
    {
        #region Fields

        /// <summary>
        /// Non-null only while RefreshArcgisToken runs for the IWA authentication type. The request
        /// hook reads it, and the finally block resets it to null, so outside that window the hook
        /// does nothing.
        /// </summary>
        private CredentialCache tempCredentialCache;

        private readonly ISiteSettingsProvider siteSettingsProvider;

        private readonly IHttpContextAccessor httpContextAccessor;

        private readonly ILogger logger;

        private readonly IUserSessionManager userSessionManager;

        private readonly IDepartmentSettingsProvider departmentSettingsProvider;

        private readonly IUserSettingsProvider userSettingsProvider;

        /// <summary>
        /// Supplies the ArcGIS Online REST URL and the token expiration interval in minutes, both
        /// under the TacticalMap section.
        /// </summary>
        private readonly IConfiguration configuration;
        #endregion

        #region Constructors and Destructors

        public ArcgisTokenService(
            ISiteSettingsProvider siteSettingsProvider,
            IHttpContextAccessor httpContextAccessor,
            ILogger logger,
            IUserSessionManager userSessionManager,
            IDepartmentSettingsProvider departmentSettingsProvider,
            IUserSettingsProvider userSettingsProvider,
            IConfiguration configuration)
        {
            this.siteSettingsProvider = siteSettingsProvider;
            this.httpContextAccessor = httpContextAccessor;
            this.logger = logger;
            this.userSessionManager = userSessionManager;
            this.departmentSettingsProvider = departmentSettingsProvider;
            this.userSettingsProvider = userSettingsProvider;
            this.configuration = configuration;
        }

        #endregion

        #region Public Methods and Operators

        public async Task<int> GetRequestTimeoutInMilliseconds()
        {
            var arcgisSettings = await GetArcgisSettings();
            // Converts the configured timeout from seconds to milliseconds and uses 15 seconds
            // when no settings were found. For example, a setting of 20 gives 20000, and missing
            // settings give 15000. The cast drops any fraction of a millisecond.
            return (int)((arcgisSettings?.RequestTimeoutInSeconds ?? 15) * 1000.0);
        }

        /// <summary>
        /// Uses the current context's settings (site settings with the current user's or
        /// department's account) and no explicit credentials, so every value comes from stored
        /// settings.
        /// </summary>
        public async Task<ArcgisTokenContract> GenerateTokenWithDefaultSettings()
        {
            var arcgisSettings = await GetArcgisSettings();
            return await GenerateToken(arcgisSettings);
        }

        /// <summary>
        /// Loads settings for the entity named by the contract and passes along the contract's user
        /// name and password. GenerateToken forwards them only to the ArcGIS Online path, so
        /// Enterprise user credential tokens still use the stored account.
        /// </summary>
        public async Task<ArcgisTokenContract> GenerateTokenWithSpecifiedSettings(
            ArcGISSettingContract arcGISSettingContract)
        {
            var arcgisSettings = await GetArcgisSettings(arcGISSettingContract.SettingType, arcGISSettingContract.Id);
            return await GenerateToken(
                       arcgisSettings,
                       arcGISSettingContract.UserName,
                       arcGISSettingContract.Password);
        }

        /// <summary>
        /// Renews an already cached token credential rather than creating one. It fails unless the
        /// AuthenticationManager holds a credential matching the server's sharing REST URL, the
        /// user name and the decrypted password, which GenerateArcgisEnterpriseUCToken or
        /// GenerateArcgisOnlineToken adds after a successful generation.
        /// </summary>
        public async Task<ArcgisTokenContract> RefreshArcgisToken()
        {
            var arcgisSettings = await GetArcgisSettings();

            if (arcgisSettings == null)
            {
                return new ArcgisTokenContract(false) { ErrorMessage = "ArcGis account settings not found" };
            }

            var url = GetServerUrl(arcgisSettings);
            if (url == null)
            {
                return new ArcgisTokenContract(false)
                           {
                               ErrorMessage = "Invalid ArcGIS server URL",
                               ConnectionTargetType = arcgisSettings.AuthenticationTarget
                           };
            }

            // An empty password stays in use when the encrypted value or its salt is missing. It
            // can then only match a cached credential whose password is also empty.
            var password = string.Empty;

            if (!arcgisSettings.Password.IsNullOrEmpty()
                && !arcgisSettings.PasswordSalt.IsNullOrEmpty())
            {
                password = RijndaelManagedEncryption.DecryptRijndael(
                    arcgisSettings.Password,
                    arcgisSettings.PasswordSalt);
            }

            var credential = GetCredential(url, arcgisSettings.UserName, password);

            if (credential == null)
            {
                return new ArcgisTokenContract(false)
                           {
                               ErrorMessage = "ArcGIS_Connection_Status_Authentication_InvalidServerUrl",
                               ServerUrl = url.ToString(),
                               ConnectionTargetType = arcgisSettings.AuthenticationTarget
                           };
            }

            try
            {
                // For IWA the token request must authenticate with NTLM as the stored account. The
                // cache is keyed on the sharing REST URL, and the static HttpRequestBegin hook
                // puts it into the runtime's HTTP handler while the refresh below runs.
                if (arcgisSettings.ArcGISAuthenticationType == ArcGISAuthenticationTypeEnum.IWA)
                {
                    var uri = GetSharingRestUrl(url);

                    tempCredentialCache = new CredentialCache
                                              {
                                                  {
                                                      uri,
                                                      "NTLM",
                                                      new NetworkCredential(
                                                          arcgisSettings.UserName,
                                                          password)
                                                  }
                                              };

                    // The event is static, so this subscription stays attached to the runtime
                    // until the finally block removes it.
                    ArcGISHttpClientHandler.HttpRequestBegin += this.ArcGISHttpClientHandler_HttpRequestBegin;
                }

                await credential.RefreshTokenAsync();
                // Success means a non-empty token after the refresh. The later null-conditional
                // reads are redundant here because credential was already checked for null.
                var result = !string.IsNullOrEmpty(credential?.Token);

                if (result)
                {
                    this.logger.Info(
                        $"Token refreshed for {arcgisSettings.UserName} at {url}");
                }
                else
                {
                    this.logger.Info(
                        $"Token refresh failed for {arcgisSettings.UserName} at {url}");
                }

                // Expires is the expiration in Unix milliseconds: an expiration one second after
                // the epoch becomes 1000. ShouldAddToTrustedServers is true only for the IWA
                // authentication type.
                return new ArcgisTokenContract(result)
                           {
                               ServerUrl = url.ToString(),
                               ConnectionTargetType = arcgisSettings.AuthenticationTarget,
                               Expires = credential?.ExpirationDate?.ToUnixTimeMilliseconds(),
                               ShouldAddToTrustedServers = arcgisSettings.ArcGISAuthenticationType
                                                           == ArcGISAuthenticationTypeEnum.IWA,
                               Ssl = credential?.IsSsl,
                               Token = credential?.Token,
                               UserName = credential?.UserName
                           };
            }
            catch (Exception exception)
            {
                // The current site id is looked up only to tag the log entry.
                var companyId = await this.userSessionManager.GetCurrentSiteIdAuthorized();
                this.logger.ErrorWithId(exception, companyId);

                return new ArcgisTokenContract(false)
                           {
                               ErrorMessage = exception.Message,
                               ServerUrl = url.ToString(),
                               ConnectionTargetType = arcgisSettings.AuthenticationTarget
                           };
            }
            finally
            {
                // Runs on every outcome, including paths that never subscribed; removing a C#
                // event handler that is not attached has no effect. Clearing the field keeps the
                // hook inert for any request raised later.
                ArcGISHttpClientHandler.HttpRequestBegin -= this.ArcGISHttpClientHandler_HttpRequestBegin;
                this.tempCredentialCache = null;
            }
        }

        /// <summary>
        /// Counts the portal as reachable when an anonymous GET returns a success status. Network
        /// errors and unusable URLs are caught, logged and reported as false with an empty message.
        /// </summary>
        public async Task<OperationResultContract> TestEnterpriseSSO(string portalUrl)
        {
            using var httpClient = new HttpClient();

            try
            {
                var response = await httpClient.GetAsync(portalUrl);
                return new OperationResultContract(response.IsSuccessStatusCode, "");
            }
            catch (Exception e)
            {
                this.logger.ErrorWithId(e);
                return new OperationResultContract(false, "");
            }
        }

        /// <summary>
        /// Tests an Enterprise user credential login in order: resolve the portal URL, confirm it
        /// answers, resolve the token service URL, choose the password, then generate a short-lived
        /// token. Values missing from the contract come from the stored settings. The ??=
        /// assignments load those settings at most once per call and reuse them.
        /// </summary>
        public async Task<OperationResultContract> TestEnterpriseUC(ArcGISTestConnectionContract arcgisTestConectionContract)
        {
            ArcgisSetting arcgisSetting = null;
            var portalPath = arcgisTestConectionContract.ServerUrl;

            using var httpClient = new HttpClient();

            try
            {
                if (portalPath.IsNullOrEmpty())
                {
                    arcgisSetting = await GetArcgisSettings(
                        arcgisTestConectionContract.ArcGISSettingType,
                        arcgisTestConectionContract.SettingEntityId);

                    // A stored setting without a portal path throws here, so the general catch
                    // reports failure.
                    if (arcgisSetting?.PortalPath == null)
                    {
                        throw new ArgumentNullException(nameof(arcgisSetting));
                    }

                    portalPath = arcgisSetting.PortalPath;
                }

                var serverResponse = await httpClient.GetAsync(portalPath);

                // An unreachable portal or a non-success status stops the test before any
                // credentials are sent.
                if (!serverResponse.IsSuccessStatusCode)
                {
                    return new OperationResultContract(false, "");
                }

                var tokenServerUrl = arcgisTestConectionContract.TokenServiceUrl;

                if (tokenServerUrl.IsNullOrEmpty())
                {
                    // Reuses the settings already loaded for the portal path. It only loads them
                    // now when the portal URL came from the contract.
                    arcgisSetting ??= await GetArcgisSettings(
                        arcgisTestConectionContract.ArcGISSettingType,
                        arcgisTestConectionContract.SettingEntityId);

                    if (string.IsNullOrEmpty(arcgisSetting.TokenServicePath))
                    {
                        return new OperationResultContract(false, "");
                    }

                    tokenServerUrl = arcgisSetting.TokenServicePath;
                }

                var password = arcgisTestConectionContract.Password;

                // When PasswordChanged is false, the stored encrypted password replaces the
                // contract's value. That happens only if the portal and token service URLs under
                // test equal the stored ones exactly; the ordinal comparison means case or a
                // trailing slash counts as a difference. Testing against another server keeps the
                // contract's password.
                if (!arcgisTestConectionContract.PasswordChanged)
                {
                    arcgisSetting ??= await GetArcgisSettings(
                        arcgisTestConectionContract.ArcGISSettingType,
                        arcgisTestConectionContract.SettingEntityId);

                    if (!string.IsNullOrWhiteSpace(arcgisSetting?.Password)
                        && !string.IsNullOrWhiteSpace(arcgisSetting.PasswordSalt)
                        && string.Equals(portalPath, arcgisSetting.PortalPath, StringComparison.Ordinal)
                        && string.Equals(tokenServerUrl, arcgisSetting.TokenServicePath, StringComparison.Ordinal))
                    {
                        password = RijndaelManagedEncryption.DecryptRijndael(
                            arcgisSetting.Password,
                            arcgisSetting.PasswordSalt);
                    }
                }

                var referer = GetReferer();

                // The token lives 10 seconds and is only checked for presence. Unlike the
                // generation paths, it is never added to the AuthenticationManager.
                var tokenOptions = new GenerateTokenOptions
                                       {
                                           TokenExpirationInterval = TimeSpan.FromSeconds(10),
                                           Referer = new Uri(referer),
                                           TokenAuthenticationType = TokenAuthenticationType.ArcGISToken
                                       };

                var serverUrl = new Uri(portalPath);

                // Registers the server only when the manager does not know it yet. An earlier
                // registration therefore keeps its token service URI even if this test supplies a
                // different one.
                if (AuthenticationManager.Current.FindServerInfo(serverUrl) == null)
                {
                    var serverInfo = new ServerInfo(serverUrl)
                                     {
                                         TokenAuthenticationType = TokenAuthenticationType.ArcGISToken,
                                         TokenServiceUri = new Uri(tokenServerUrl)
                                     };

                    AuthenticationManager.Current.RegisterServer(serverInfo);
                }

                // The credential is requested for the portal's sharing REST URL, not the portal
                // root.
                var serverSharingRestUrl = GetSharingRestUrl(serverUrl);

                var info = await AuthenticationManager.Current.GenerateCredentialAsync(
                                        serverSharingRestUrl,
                                        arcgisTestConectionContract.UserName,
                                        password,
                                        tokenOptions);

                var isValid = info.Token != null && info.Token.Length > 0;

                return new OperationResultContract(isValid, "");
            }
            catch (ArcGISWebException e)
            {
                this.logger.ErrorWithId(e);

                // Reports the first detail of the runtime's web exception as the message, or an
                // empty string when there are no details.
                return new OperationResultContract(false, e.Details?[0] ?? string.Empty);
            }
            catch (Exception e)
            {
                this.logger.ErrorWithId(e);
                return new OperationResultContract(false, "");
            }
        }

        /// <summary>
        /// Same flow as TestEnterpriseUC, but against the configured ArcGIS Online REST URL. No
        /// portal or token service URL is resolved and no server is registered.
        /// </summary>
        public async Task<OperationResultContract> TestOnline(ArcGISTestConnectionContract arcgisTestConectionContract)
        {
            using var httpClient = new HttpClient();

            try
            {
                // A missing configuration value makes the Uri constructor throw, which the general
                // catch turns into false.
                var serverUrl = new Uri(this.configuration.GetValue<string>("TacticalMap:ArcgisOnlineRestUrl"));
                var serverResponse = await httpClient.GetAsync(serverUrl);

                if (!serverResponse.IsSuccessStatusCode)
                {
                    return new OperationResultContract(false, "");
                }

                var password = arcgisTestConectionContract.Password;

                // The stored password is used whenever the password was not changed. There is no
                // URL comparison here because the target comes from configuration rather than from
                // the settings.
                if (!arcgisTestConectionContract.PasswordChanged)
                {
                    var storedArcgisSettings = await GetArcgisSettings(
                        arcgisTestConectionContract.ArcGISSettingType,
                        arcgisTestConectionContract.SettingEntityId);

                    if (storedArcgisSettings is not null
                        && !storedArcgisSettings.Password.IsNullOrWhiteSpace()
                        && !storedArcgisSettings.PasswordSalt.IsNullOrWhiteSpace())
                    {
                        password = RijndaelManagedEncryption.DecryptRijndael(
                            storedArcgisSettings.Password,
                            storedArcgisSettings.PasswordSalt);
                    }
                }

                var referer = GetReferer();

                // No TokenAuthenticationType is set here, unlike the Enterprise test.
                var tokenOptions = new GenerateTokenOptions
                                       {
                                           TokenExpirationInterval = TimeSpan.FromSeconds(10),
                                           Referer = new Uri(referer)
                                       };

                var serverSharingRestUrl = GetSharingRestUrl(serverUrl);

                var info = await AuthenticationManager.Current.GenerateCredentialAsync(
                                        serverSharingRestUrl,
                                        arcgisTestConectionContract.UserName,
                                        password,
                                        tokenOptions);

                var isValid = info.Token != null && info.Token.Length > 0;

                return new OperationResultContract(isValid, "");
            }
            catch (ArcGISWebException e)
            {
                this.logger.ErrorWithId(e);
                return new OperationResultContract(false, e.Details?[0] ?? string.Empty);
            }
            catch (Exception e)
            {
                this.logger.ErrorWithId(e);
                return new OperationResultContract(false, "");
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Dispatches on the connection target. Null settings and unknown targets give a failure
        /// contract with no message. Only the Online branch receives the explicit user name and
        /// password.
        /// </summary>
        private async Task<ArcgisTokenContract> GenerateToken(
            ArcgisSetting arcgisSettings,
            string userName = null,
            string password = null)
        {
            if (arcgisSettings is null)
            {
                return new ArcgisTokenContract(false);
            }

            return arcgisSettings.AuthenticationTarget switch
                   {
                       ArcGISConnectionTargetEnum.ArcGISEnterpriseSSO => this.GenerateArcgisEnterpriseSSOToken(
                           arcgisSettings),
                       ArcGISConnectionTargetEnum.ArcGISEnterpriseUserCredentials => await this.GenerateArcgisEnterpriseUCToken(
                                                                      arcgisSettings),
                       ArcGISConnectionTargetEnum.ArcGISOnline => await this.GenerateArcgisOnlineToken(
                                                                arcgisSettings,
                                                                userName,
                                                                password),
                       _ => new ArcgisTokenContract(false)
                   };
        }

        /// <summary>
        /// Makes no network call: the client gets the server URL and the decrypted app id. Success
        /// only means the encrypted app id, its salt and the portal path were all present.
        /// </summary>
        private ArcgisTokenContract GenerateArcgisEnterpriseSSOToken(ArcgisSetting arcgisSettings)
        {
            var url = GetServerUrl(arcgisSettings);
            if (url == null)
            {
                return new ArcgisTokenContract(false)
                           {
                               ErrorMessage = "ArcGIS_Connection_Status_Authentication_InvalidServerUrl",
                               ConnectionTargetType = arcgisSettings.AuthenticationTarget
                           };
            }

            // The portal path check repeats what GetServerUrl already required for non-Online
            // targets. Missing values return a failure without an error message.
            if (!(!arcgisSettings.AppIdValue.IsNullOrEmpty() && !arcgisSettings.AppIdSalt.IsNullOrEmpty()
                  && !arcgisSettings.PortalPath.IsNullOrWhiteSpace()))
            {
                return new ArcgisTokenContract(false)
                           {
                               ServerUrl = url.ToString(),
                               ConnectionTargetType = ArcGISConnectionTargetEnum.ArcGISEnterpriseSSO
                           };
            }

            var appId = RijndaelManagedEncryption.DecryptRijndael(
                arcgisSettings.AppIdValue,
                arcgisSettings.AppIdSalt);

            return new ArcgisTokenContract(true)
                       {
                           ServerUrl = url.ToString(),
                           AppId = appId,
                           ConnectionTargetType = ArcGISConnectionTargetEnum.ArcGISEnterpriseSSO
                       };
        }

        /// <summary>
        /// Reuses a cached credential that still has more than a minute left. Otherwise it
        /// generates one with the configured lifetime against the sharing REST URL and adds it to
        /// the AuthenticationManager, where later calls and RefreshArcgisToken find it by URL, user
        /// name and password.
        /// </summary>
        private async Task<ArcgisTokenContract> GenerateArcgisEnterpriseUCToken(
            ArcgisSetting arcgisSettings,
            string username = null,
            string password = null)
        {
            var url = GetServerUrl(arcgisSettings);
            if (url == null)
            {
                return new ArcgisTokenContract(false)
                           {
                               ErrorMessage = "ArcGIS_Connection_Status_Authentication_InvalidServerUrl",
                               ConnectionTargetType = arcgisSettings.AuthenticationTarget
                           };
            }

            var serverRestUrl = GetSharingRestUrl(url);

            // Resolved before the try block, so a missing Referer header or HTTP context makes
            // this method throw instead of returning a failure contract.
            var lastUrl = this.GetReferer();

            try
            {
                // Because && binds tighter than ||, this fails when neither the settings nor the
                // argument supplies a user name, or when no token service path is stored.
                if (arcgisSettings.UserName.IsNullOrEmpty() && username.IsNullOrEmpty()
                                                            || arcgisSettings.TokenServicePath.IsNullOrEmpty())
                {
                    return new ArcgisTokenContract(false)
                               {
                                   ServerUrl = url.ToString(),
                                   ConnectionTargetType = ArcGISConnectionTargetEnum.ArcGISEnterpriseUserCredentials
                               };
                }

                // An explicit user name wins over the stored one. A null or empty password
                // argument falls back to the decrypted stored password whenever one is stored.
                var requestUserName = username ?? arcgisSettings.UserName;
                var requestPassword = password ?? string.Empty;

                if (requestPassword == "" && !arcgisSettings.Password.IsNullOrWhiteSpace()
                                          && !arcgisSettings.PasswordSalt.IsNullOrWhiteSpace())
                {
                    requestPassword = RijndaelManagedEncryption.DecryptRijndael(
                        arcgisSettings.Password,
                        arcgisSettings.PasswordSalt);
                }

                // The cache lookup key includes the password, so a different password misses the
                // cache and leads to a new token below.
                var credential = CheckUserCredential(url, requestUserName, requestPassword);

                if (credential != null)
                {
                    return new ArcgisTokenContract(true)
                               {
                                 ServerUrl = url.ToString(),
                                 ConnectionTargetType = ArcGISConnectionTargetEnum.ArcGISEnterpriseUserCredentials,
                                 Token = credential.Token,
                                 Expires = credential.ExpirationDate?.ToUnixTimeMilliseconds(),
                                 UserName = credential.UserName,
                                 Ssl = credential.IsSsl,
                                 ShouldAddToTrustedServers = arcgisSettings.ArcGISAuthenticationType == ArcGISAuthenticationTypeEnum.IWA
                               };
                }

                // Lifetime comes from configuration in minutes: 60 gives a 60 minute token, and a
                // missing key reads as 0. The Referer sent is the client's origin taken from the
                // request.
                var tokenOptions = new GenerateTokenOptions
                                       {
                                           TokenExpirationInterval = TimeSpan.FromMinutes(
                                               this.configuration
                                                   .GetValue<int>("TacticalMap:ArcgisTokenExpirationIntervalInMinutes")),
                                           Referer = new Uri(lastUrl),
                                           TokenAuthenticationType = TokenAuthenticationType.ArcGISToken
                                       };

                // The token service URI is attached only when this server is not registered yet,
                // so the runtime knows where to request tokens for this portal.
                if (AuthenticationManager.Current.FindServerInfo(url) == null)
                {
                    var serverInfo = new ServerInfo(url)
                                         {
                                             TokenAuthenticationType =
                                                 TokenAuthenticationType.ArcGISToken,
                                             TokenServiceUri = new Uri(arcgisSettings.TokenServicePath)
                                         };
                    AuthenticationManager.Current.RegisterServer(serverInfo);
                }

                var info = await AuthenticationManager.Current.GenerateCredentialAsync(
                               serverRestUrl,
                               requestUserName,
                               requestPassword,
                               tokenOptions);

                var result = !string.IsNullOrEmpty(info?.Token);

                if (result)
                {
                    this.logger.Info($"Token generated for {requestUserName} at {url}");
                    // Adding the credential lets GetCredential find it on the next call, so
                    // CheckUserCredential can return it until a minute before expiry.
                    AuthenticationManager.Current.AddCredential(info);
                }
                else
                {
                    this.logger.Info($"Token generation failed for {requestUserName} at {url}");
                }

                return new ArcgisTokenContract(result)
                           {
                               ServerUrl = url.ToString(),
                               ConnectionTargetType = ArcGISConnectionTargetEnum.ArcGISEnterpriseUserCredentials,
                               Expires = info?.ExpirationDate?.ToUnixTimeMilliseconds(),
                               ShouldAddToTrustedServers = arcgisSettings.ArcGISAuthenticationType == ArcGISAuthenticationTypeEnum.IWA,
                               Ssl = info?.IsSsl,
                               Token = info?.Token,
                               UserName = info?.UserName
                           };
            }
            catch (Exception e)
            {
                var companyId = await this.userSessionManager.GetCurrentSiteIdAuthorized();
                this.logger.ErrorWithId(e, companyId);

                return new ArcgisTokenContract(false)
                           {
                               ServerUrl = url.ToString(),
                               ConnectionTargetType = ArcGISConnectionTargetEnum.ArcGISEnterpriseUserCredentials
                           };
            }
        }

        /// <summary>
        /// Mirrors GenerateArcgisEnterpriseUCToken for ArcGIS Online, with three differences. The
        /// URL comes from configuration, no token service path is required and no server is
        /// registered. Success or failure is logged only through exceptions.
        /// </summary>
        private async Task<ArcgisTokenContract> GenerateArcgisOnlineToken(
            ArcgisSetting arcgisSettings,
            string username = null,
            string password = null)
        {
            var url = GetServerUrl(arcgisSettings);

            if (url == null)
            {
                return new ArcgisTokenContract(false)
                           {
                               ErrorMessage = "ArcGIS_Connection_Status_Authentication_InvalidServerUrl",
                               ConnectionTargetType = arcgisSettings.AuthenticationTarget
                           };
            }

            var serverRestUrl = GetSharingRestUrl(url);

            var lastUrl = this.GetReferer();

            try
            {
                // Fails without a message when neither the settings nor the argument supplies a
                // user name.
                if (arcgisSettings.UserName.IsNullOrEmpty() && username.IsNullOrEmpty())
                {
                    return new ArcgisTokenContract(false)
                               {
                                   ServerUrl = url.ToString(),
                                   ConnectionTargetType = ArcGISConnectionTargetEnum.ArcGISOnline
                               };
                }

                var requestUserName = username ?? arcgisSettings.UserName;
                var requestPassword = password ?? string.Empty;

                if (requestPassword == "" && !arcgisSettings.Password.IsNullOrWhiteSpace()
                                          && !arcgisSettings.PasswordSalt.IsNullOrWhiteSpace())
                {
                    requestPassword = RijndaelManagedEncryption.DecryptRijndael(
                        arcgisSettings.Password,
                        arcgisSettings.PasswordSalt);
                }

                var credential = CheckUserCredential(url, requestUserName, requestPassword);

                if (credential != null)
                {
                    return new ArcgisTokenContract(true)
                               {
                                   ServerUrl = url.ToString(),
                                   ConnectionTargetType = ArcGISConnectionTargetEnum.ArcGISOnline,
                                   Token = credential.Token,
                                   Expires = credential.ExpirationDate?.ToUnixTimeMilliseconds(),
                                   UserName = credential.UserName,
                                   Ssl = credential.IsSsl,
                                   ShouldAddToTrustedServers = arcgisSettings.ArcGISAuthenticationType == ArcGISAuthenticationTypeEnum.IWA
                               };
                }

                var tokenOptions = new GenerateTokenOptions
                                       {
                                           TokenExpirationInterval = TimeSpan.FromMinutes(
                                               this.configuration
                                                   .GetValue<int>("TacticalMap:ArcgisTokenExpirationIntervalInMinutes")),
                                           Referer = new Uri(lastUrl)
                                       };

                var info = await AuthenticationManager.Current.GenerateCredentialAsync(
                               serverRestUrl,
                               requestUserName,
                               requestPassword,
                               tokenOptions);

                // The new credential is cached only when it carries a token, so a failed
                // generation leaves nothing for CheckUserCredential to reuse.
                var result = !string.IsNullOrEmpty(info?.Token);

                if (result)
                {
                    AuthenticationManager.Current.AddCredential(info);
                }

                return new ArcgisTokenContract(result)
                           {
                               ServerUrl = url.ToString(),
                               ConnectionTargetType = ArcGISConnectionTargetEnum.ArcGISOnline,
                               Expires = info?.ExpirationDate?.ToUnixTimeMilliseconds(),
                               ShouldAddToTrustedServers = arcgisSettings.ArcGISAuthenticationType == ArcGISAuthenticationTypeEnum.IWA,
                               Ssl = info?.IsSsl,
                               Token = info?.Token,
                               UserName = info?.UserName
                           };
            }
            catch (Exception e)
            {
                var companyId = await this.userSessionManager.GetCurrentSiteIdAuthorized();
                this.logger.ErrorWithId(e, companyId);

                return new ArcgisTokenContract(false)
                           {
                               ServerUrl = url.ToString(),
                               ConnectionTargetType = ArcGISConnectionTargetEnum.ArcGISOnline
                           };
            }
        }

        /// <summary>
        /// Called by the runtime before each HTTP request while subscribed. It compares the NTLM
        /// credential the handler holds for the request URI with the one in the temporary cache, by
        /// reference, since NetworkCredential defines no equality operator. CredentialCache matches
        /// by URI prefix, so requests under the sharing REST URL get the stored account. A request
        /// outside that prefix, for which the handler holds a credential, is switched too. On a
        /// switch the handler stops sending default credentials.
        /// </summary>
        private void ArcGISHttpClientHandler_HttpRequestBegin(object sender, HttpRequestMessage e)
        {
            if (sender is ArcGISHttpClientHandler handler && this.tempCredentialCache != null)
            {
                if (handler.Credentials.GetCredential(new Uri(e.RequestUri.AbsoluteUri), "NTLM")
                    != this.tempCredentialCache.GetCredential(new Uri(e.RequestUri.AbsoluteUri), "NTLM"))
                {
                    handler.Credentials = this.tempCredentialCache;
                    handler.UseDefaultCredentials = false;
                }
            }
        }

        /// <summary>
        /// Starts from the site's ArcGIS settings. For Department or User, it overwrites only the
        /// user name, encrypted password and salt, and only when that entity's account names a
        /// user. Portal, token service path and target stay as the site set them. A null type or
        /// Site returns the site settings, and Department without an id falls through and returns
        /// them as well.
        /// </summary>
        private async Task<ArcgisSetting> GetArcgisSettings(
            SettingAssignedToEntityTypeEnum? type,
            Guid? settingEntityId)
        {
            var result = await this.siteSettingsProvider.GetValueAsync(c => c.ArcgisSettings);

            if (type is null or SettingAssignedToEntityTypeEnum.Site)
            {
                return result;
            }

            if (type is SettingAssignedToEntityTypeEnum.Department && settingEntityId is not null)
            {
                var departmentArcgisAccountSetting = await this.departmentSettingsProvider
                                                             .GetValueAsync(settingEntityId.Value, d => d.ArcgisAccount);

                if (!string.IsNullOrEmpty(departmentArcgisAccountSetting?.UserName))
                {
                    // FillAuthData writes into the same object the site settings provider
                    // returned.
                    FillAuthData(result, departmentArcgisAccountSetting);
                }

                return result;
            }

            if (type == SettingAssignedToEntityTypeEnum.User)
            {
                ArcgisAccountSetting usersArcgisAccountSetting;

                if (settingEntityId == null)
                {
                    // Without an id, the account of the current user is read.
                    usersArcgisAccountSetting = await this.userSettingsProvider.GetValueAsync(d => d.ArcgisAccount);
                }
                else
                {
                    usersArcgisAccountSetting = await this.userSettingsProvider
                                                    .GetValueAsync(settingEntityId.Value, d => d.ArcgisAccount);
                }

                if (!string.IsNullOrEmpty(usersArcgisAccountSetting?.UserName))
                {
                    FillAuthData(result, usersArcgisAccountSetting);
                }
            }

            return result;
        }

        /// <summary>
        /// Resolves settings for the current context, with the current user's account taking
        /// precedence over the department's. The department is read only when the user's account
        /// has no user name. Any exception, including one from the providers, is swallowed and
        /// returned as null, which callers treat as missing settings.
        /// </summary>
        private async Task<ArcgisSetting> GetArcgisSettings()
        {
            try
            {
                var arcGisSettings = await this.siteSettingsProvider.GetValueAsync(c => c.ArcgisSettings);

                if (arcGisSettings is null)
                {
                    return null;
                }

                var sitesArcGisAccountSetting =
                    await this.userSettingsProvider.GetValueAsync(d => d.ArcgisAccount);

                if (!string.IsNullOrEmpty(sitesArcGisAccountSetting?.UserName))
                {
                    FillAuthData(arcGisSettings, sitesArcGisAccountSetting);
                }
                else
                {
                    var departmentArcGisAccountSetting =
                        await this.departmentSettingsProvider.GetValueAsync(d => d.ArcgisAccount);
                    if (!string.IsNullOrEmpty(departmentArcGisAccountSetting?.UserName))
                    {
                        FillAuthData(arcGisSettings, departmentArcGisAccountSetting);
                    }
                }

                return arcGisSettings;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Copies only the three credential fields. Callers pass ArcgisSetting objects as the first
        /// argument, so those settings are changed in place.
        /// </summary>
        private static void FillAuthData(
            ArcgisAccountSetting siteAccount,
            ArcgisAccountSetting account)
        {
            siteAccount.UserName = account.UserName;
            siteAccount.Password = account.Password;
            siteAccount.PasswordSalt = account.PasswordSalt;
        }

        /// <summary>
        /// Reduces the request's Referer header to scheme, host and port, dropping path and query,
        /// so a referer with a path and query string yields just its origin. An absent header
        /// becomes an empty string, which the Uri constructor rejects with an exception.
        /// </summary>
        private string GetReferer()
        {
            return new Uri(
                this.httpContextAccessor.HttpContext.Request.Headers["Referer"]
                    .ToString()).GetLeftPart(UriPartial.Authority);
        }

        /// <summary>
        /// ArcGIS Online uses the configured REST URL; other targets use the stored portal path.
        /// Blank values, relative URLs, schemes other than http and https, and URIs without a host
        /// give null, which callers turn into an invalid URL failure.
        /// </summary>
        private Uri GetServerUrl(ArcgisSetting arcgisAccount)
        {
            var portal = arcgisAccount.AuthenticationTarget == ArcGISConnectionTargetEnum.ArcGISOnline
                             ? configuration.GetValue<string>("TacticalMap:ArcgisOnlineRestUrl")
                             : arcgisAccount.PortalPath;

            if (string.IsNullOrWhiteSpace(portal))
            {
                return null;
            }

            // Allow only http/https and a valid host; prevents scheme tricks (javascript:, data:, etc.)
            if (Uri.TryCreate(portal, UriKind.Absolute, out var uri)
                && (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps)
                && !string.IsNullOrWhiteSpace(uri.Host))
            {
                return uri;
            }

            return null;
        }

        /// <summary>
        /// Returns the first token credential in the runtime's shared AuthenticationManager whose
        /// service URI equals the server's sharing REST URL and whose user name and password both
        /// match exactly. Returns null when none matches.
        /// </summary>
        private static ArcGISTokenCredential GetCredential(Uri serverUri, string username, string password)
        {
            var serverSharingRestUrl = GetSharingRestUrl(serverUri);

            return AuthenticationManager.Current.Credentials.FirstOrDefault(
                       x => x is ArcGISTokenCredential cred && cred.ServiceUri == serverSharingRestUrl
                                                            && cred.UserName == username
                                                            && cred.Password == password) as ArcGISTokenCredential;
        }

        /// <summary>
        /// Returns a cached credential only if it expires more than one minute from now. A
        /// credential expiring in 30 seconds, or one without an expiration date, is removed from
        /// the manager and null is returned, so the caller generates a fresh token.
        /// </summary>
        private static ArcGISTokenCredential CheckUserCredential(Uri serverUri, string username, string password)
        {
            var credential = GetCredential(serverUri, username, password);

            if (credential?.ExpirationDate != null
                && DateTimeOffset.UtcNow.AddMinutes(1) < credential.ExpirationDate)
            {
                return credential;
            }

            if (credential != null)
            {
                AuthenticationManager.Current.RemoveCredential(credential);
            }

            return null;
        }

        private static Uri GetSharingRestUrl(Uri serverUrl)
        {
            var restUrl = serverUrl.ToString().EndsWith('/') ? "sharing/rest" : "/sharing/rest";
            return new Uri($"{serverUrl}{restUrl}");
        }

        #endregion
    }
}
