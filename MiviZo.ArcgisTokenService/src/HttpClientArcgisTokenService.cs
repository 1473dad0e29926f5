/*
 * Issues ArcGIS access tokens and tests ArcGIS connections, using site settings whose credentials
 * can be overridden by a department or user ArcGIS account. GenerateToken picks a flow from the
 * settings' authentication target. The Online and Enterprise user-credential flows first look in a
 * static cache keyed by server URL and user name, and on a miss POST to a generateToken endpoint
 * through RequestTokenAsync. The SSO flow returns a decrypted app id instead of a token.
 * RefreshArcgisToken removes the cache entry before requesting a new token, and the Test methods
 * send token requests without reading or filling the cache.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text.Json;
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
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Configuration;

namespace MiviZo.ArcgisTokenService
{
    public class HttpClientArcgisTokenService : IArcgisTokenService
    {
        /// <summary>
        /// Static, so every instance of this service in the process shares it. The key is the
        /// server URL string plus the user name. The cached password is stored so a lookup with a
        /// different password misses, even for the same user.
        /// </summary>
        private static readonly ConcurrentDictionary<(string ServerUrl, string UserName), CachedToken>
            TokenCache = new();

        private readonly IConfiguration configuration;
        private readonly IDepartmentSettingsProvider departmentSettingsProvider;
        private readonly IHttpClientFactory httpClientFactory;
        private readonly IHttpContextAccessor httpContextAccessor;
        private readonly ILogger logger;
        private readonly ISiteSettingsProvider siteSettingsProvider;
        private readonly IUserSessionManager userSessionManager;
        private readonly IUserSettingsProvider userSettingsProvider;

        public HttpClientArcgisTokenService(
            ISiteSettingsProvider siteSettingsProvider,
            IHttpContextAccessor httpContextAccessor,
            ILogger logger,
            IUserSessionManager userSessionManager,
            IDepartmentSettingsProvider departmentSettingsProvider,
            IUserSettingsProvider userSettingsProvider,
            IConfiguration configuration,
            IHttpClientFactory httpClientFactory)
        {
            this.siteSettingsProvider = siteSettingsProvider;
            this.httpContextAccessor = httpContextAccessor;
            this.logger = logger;
            this.userSessionManager = userSessionManager;
            this.departmentSettingsProvider = departmentSettingsProvider;
            this.userSettingsProvider = userSettingsProvider;
            this.configuration = configuration;
            this.httpClientFactory = httpClientFactory;
        }

        /// <summary>
        /// With no settings the fallback of 15 seconds gives 15 * 1000 = 15000 ms, and a setting of
        /// 30 seconds gives 30000 ms.
        /// </summary>
        public async Task<int> GetRequestTimeoutInMilliseconds()
        {
            var arcgisSettings = await GetArcgisSettings();
            return (arcgisSettings?.RequestTimeoutInSeconds ?? 15) * 1000;
        }

        /// <summary>
        ///     Generate authentication token for default settings
        /// </summary>
        public async Task<ArcgisTokenContract> GenerateTokenWithDefaultSettings()
        {
            // The parameterless GetArcgisSettings returns null on any failure, and GenerateToken
            // turns null into an unsuccessful contract.
            var arcgisSettings = await GetArcgisSettings();
            return await GenerateToken(arcgisSettings);
        }

        /// <summary>
        ///     Generate authentication token form specified settings
        /// </summary>
        public async Task<ArcgisTokenContract> GenerateTokenWithSpecifiedSettings(
            ArcGISSettingContract arcGISSettingContract)
        {
            // The type and id choose whose credentials replace the site's. A non-null UserName or
            // Password in the contract is used instead of the stored one.
            var arcgisSettings = await GetArcgisSettings(arcGISSettingContract.SettingType, arcGISSettingContract.Id);

            return await GenerateToken(arcgisSettings, arcGISSettingContract.UserName, arcGISSettingContract.Password);
        }

        /// <summary>
        ///     Refreshes the ArcGIS token by clearing cache and generating a new token
        /// </summary>
        public async Task<ArcgisTokenContract> RefreshArcgisToken()
        {
            // Unlike GenerateTokenWithDefaultSettings, this path never reads the cache, so it
            // always makes a network request.
            var arcgisSettings = await GetArcgisSettings();
            if (arcgisSettings is null)
            {
                return new ArcgisTokenContract(false) { ErrorMessage = "ArcGis account settings not found" };
            }

            // GetServerUrl returns null unless the path is an absolute http or https URL with a
            // host.
            var serverUrl = GetServerUrl(arcgisSettings);
            if (serverUrl == null)
            {
                return new ArcgisTokenContract(false) { ErrorMessage = "Invalid ArcGIS server URL", ConnectionTargetType = arcgisSettings.AuthenticationTarget };
            }

            // Stays empty unless both the encrypted password and its salt are present, so an
            // account without a stored password sends an empty password.
            var password = string.Empty;
            if (!arcgisSettings.Password.IsNullOrEmpty() && !arcgisSettings.PasswordSalt.IsNullOrEmpty())
            {
                password = RijndaelManagedEncryption.DecryptRijndael(arcgisSettings.Password, arcgisSettings.PasswordSalt);
            }

            // Invalidate cached token
            var cacheKey = (serverUrl.ToString(), arcgisSettings.UserName);
            // The entry is removed before the request, so if the refresh fails the user has no
            // cached token at all instead of the old one.
            TokenCache.TryRemove(cacheKey, out _);

            try
            {
                // An explicit TokenServicePath is used for any target; without one, the URL is
                // built from the server URL's sharing/rest path.
                var tokenServiceUrl = GetTokenServiceUrl(arcgisSettings, serverUrl);
                var referer = GetReferer();
                // GetValue<int> yields 0 when the key is missing, and RequestTokenAsync then
                // leaves out the expiration field.
                var expirationMinutes = configuration.GetValue<int>("TacticalMap:ArcgisTokenExpirationIntervalInMinutes");
                var tokenResult = await RequestTokenAsync(tokenServiceUrl, arcgisSettings.UserName, password, referer, expirationMinutes);

                // RequestTokenAsync returns null when the JSON has no token property. An error
                // object or a non-success HTTP status throws instead, and the catch below handles
                // it.
                if (tokenResult is null || string.IsNullOrEmpty(tokenResult.Token))
                {
                    logger.Info($"Token refresh failed for {arcgisSettings.UserName} at {serverUrl}");
                    return new ArcgisTokenContract(false) { ErrorMessage = "Token refresh failed", ServerUrl = serverUrl.ToString(), ConnectionTargetType = arcgisSettings.AuthenticationTarget };
                }

                // Not cached when the response had no expires value, because CacheToken needs an
                // expiry time.
                CacheToken(serverUrl.ToString(), arcgisSettings.UserName, password, tokenResult);
                logger.Info($"Token refreshed for {arcgisSettings.UserName} at {serverUrl}");

                // ShouldAddToTrustedServers is true only when the configured authentication type
                // is Token.
                return new ArcgisTokenContract(true)
                {
                    ServerUrl = serverUrl.ToString(),
                    ConnectionTargetType = arcgisSettings.AuthenticationTarget,
                    Expires = tokenResult.Expires,
                    ShouldAddToTrustedServers = arcgisSettings.ArcGISAuthenticationType == ArcGISAuthenticationTypeEnum.Token,
                    Ssl = tokenResult.Ssl,
                    Token = tokenResult.Token,
                    UserName = arcgisSettings.UserName
                };
            }
            catch (Exception ex)
            {
                // The current site id is fetched only here, to tag the logged error. The returned
                // contract carries the exception message.
                var siteId = await userSessionManager.GetCurrentSiteIdAuthorized();
                logger.ErrorWithId(ex, siteId);
                return new ArcgisTokenContract(false) { ErrorMessage = ex.Message, ServerUrl = serverUrl.ToString(), ConnectionTargetType = arcgisSettings.AuthenticationTarget };
            }
        }

        /// <summary>
        /// Only checks that the portal URL answers with a success status. No credentials are sent.
        /// An invalid URL or a network error is logged and reported as false.
        /// </summary>
        public async Task<OperationResultContract> TestEnterpriseSSO(string portalUrl)
        {
            using var httpClient = new HttpClient();
            try
            {
                var response = await httpClient.GetAsync(portalUrl);
                return new OperationResultContract(response.IsSuccessStatusCode, string.Empty);
            }
            catch (Exception e)
            {
                logger.ErrorWithId(e);
                return new OperationResultContract(false, string.Empty);
            }
        }

        /// <summary>
        /// There are three steps. First the portal URL must answer GET with success. Then the token
        /// URL is resolved. Finally a token request is made. Blank values in the contract are
        /// filled from stored settings, which are loaded at most once thanks to the ??=
        /// assignments.
        /// </summary>
        public async Task<OperationResultContract> TestEnterpriseUC(ArcGISTestConnectionContract arcgisTestConectionContract)
        {
            ArcgisSetting arcgisSetting = null;
            string portalPath = arcgisTestConectionContract.ServerUrl;

            using var httpClient = new HttpClient();
            try
            {
                if (string.IsNullOrEmpty(portalPath))
                {
                    arcgisSetting = await GetArcgisSettings(arcgisTestConectionContract.ArcGISSettingType, arcgisTestConectionContract.SettingEntityId);
                    if (arcgisSetting?.PortalPath == null)
                    {
                        // Thrown so the general catch below reports false with an empty detail.
                        throw new ArgumentNullException(nameof(arcgisSetting));
                    }

                    portalPath = arcgisSetting.PortalPath;
                }

                var response = await httpClient.GetAsync(portalPath);
                if (!response.IsSuccessStatusCode)
                {
                    return new OperationResultContract(false, string.Empty);
                }

                // A token URL given in the contract takes precedence over the stored
                // TokenServicePath.
                var tokenServerUrl = arcgisTestConectionContract.TokenServiceUrl;

                if (string.IsNullOrEmpty(tokenServerUrl))
                {
                    arcgisSetting ??= await GetArcgisSettings(arcgisTestConectionContract.ArcGISSettingType, arcgisTestConectionContract.SettingEntityId);
                    if (string.IsNullOrEmpty(arcgisSetting?.TokenServicePath))
                    {
                        return new OperationResultContract(false, string.Empty);
                    }

                    tokenServerUrl = arcgisSetting.TokenServicePath;
                }
                var password = arcgisTestConectionContract.Password;
                // When the caller has not changed the password, the contract's password is
                // replaced with the stored one, if a stored one exists.
                if (!arcgisTestConectionContract.PasswordChanged)
                {
                    arcgisSetting ??= await GetArcgisSettings(arcgisTestConectionContract.ArcGISSettingType, arcgisTestConectionContract.SettingEntityId);
                    // The stored password is decrypted only when the token URL matches the stored
                    // TokenServicePath exactly (ordinal, case-sensitive). A test against another
                    // URL keeps the contract's password.
                    if (!string.IsNullOrWhiteSpace(arcgisSetting?.Password) && !string.IsNullOrWhiteSpace(arcgisSetting.PasswordSalt)
                        && string.Equals(tokenServerUrl, arcgisSetting.TokenServicePath, StringComparison.Ordinal))
                    {
                        password = RijndaelManagedEncryption.DecryptRijndael(arcgisSetting.Password, arcgisSetting.PasswordSalt);
                    }
                }

                var referer = GetReferer();

                // Expiration 0 omits the expiration field, so the server's default lifetime
                // applies.
                var tokenResult = await RequestTokenAsync(tokenServerUrl,
                    arcgisTestConectionContract.UserName, password,
                    referer, 0);

                return new OperationResultContract(tokenResult != null && !string.IsNullOrEmpty(tokenResult.Token), string.Empty);
            }
            catch (TokenRequestException tre)
            {
                // The ArcGIS error's first detail line becomes the result message, so the caller
                // can show why authentication failed.
                logger.ErrorWithId(tre);
                return new OperationResultContract(false, tre.ErrorDetail ?? string.Empty);
            }
            catch (Exception e)
            {
                logger.ErrorWithId(e);
                return new OperationResultContract(false, string.Empty);
            }
        }

        /// <summary>
        /// Tests against the configured ArcGIS Online REST URL rather than any URL in the contract.
        /// The contract's ServerUrl and TokenServiceUrl are not used.
        /// </summary>
        public async Task<OperationResultContract> TestOnline(ArcGISTestConnectionContract arcgisTestConectionContract)
        {
            using var httpClient = new HttpClient();
            try
            {
                // A missing configuration value makes the Uri constructor throw, which the general
                // catch reports as false.
                var serverUrl = new Uri(configuration.GetValue<string>("TacticalMap:ArcgisOnlineRestUrl"));

                var response = await httpClient.GetAsync(serverUrl);
                if (!response.IsSuccessStatusCode)
                {
                    return new OperationResultContract(false, string.Empty);
                }

                // Same rule as the Enterprise test, except the stored password is used whenever it
                // has not been changed, with no URL comparison.
                var password = arcgisTestConectionContract.Password;
                if (!arcgisTestConectionContract.PasswordChanged)
                {
                    var storedArcgisSettings =
                        await GetArcgisSettings(arcgisTestConectionContract.ArcGISSettingType,
                            arcgisTestConectionContract.SettingEntityId);
                    if (storedArcgisSettings != null &&
                        !storedArcgisSettings.Password.IsNullOrWhiteSpace() &&
                        !storedArcgisSettings.PasswordSalt.IsNullOrWhiteSpace())
                    {
                        password = RijndaelManagedEncryption.DecryptRijndael(storedArcgisSettings.Password,
                            storedArcgisSettings.PasswordSalt);
                    }
                }

                var referer = GetReferer();
                // For example, a server URL printed with a trailing slash gets sharing/rest
                // appended directly, so the token URL ends in /sharing/rest/generateToken.
                var sharingRestUrl = GetSharingRestUrl(serverUrl);
                var tokenUrl = $"{sharingRestUrl}/generateToken";

                var tokenResult = await RequestTokenAsync(tokenUrl,
                    arcgisTestConectionContract.UserName, password,
                    referer, 0);

                return new OperationResultContract(tokenResult != null && !string.IsNullOrEmpty(tokenResult.Token), string.Empty);
            }
            catch (TokenRequestException tre)
            {
                logger.ErrorWithId(tre);
                return new OperationResultContract(false, tre.ErrorDetail ?? string.Empty);
            }
            catch (Exception e)
            {
                logger.ErrorWithId(e);
                return new OperationResultContract(false, string.Empty);
            }
        }

        /// <summary>
        /// A null userName or password means the stored account values are used. A target outside
        /// the three known ones gives an unsuccessful contract with no message.
        /// </summary>
        private async Task<ArcgisTokenContract> GenerateToken(ArcgisSetting arcgisSettings, string userName = null, string password = null)
        {
            if (arcgisSettings == null)
            {
                return new ArcgisTokenContract(false);
            }

            return arcgisSettings.AuthenticationTarget switch
            {
                ArcGISConnectionTargetEnum.ArcGISOnline
                    => await GenerateArcgisOnlineToken(arcgisSettings, userName, password),
                ArcGISConnectionTargetEnum.ArcGISEnterpriseSSO
                    => GenerateArcgisEnterpriseSSOToken(arcgisSettings),
                ArcGISConnectionTargetEnum.ArcGISEnterpriseUserCredentials
                    => await GenerateArcgisEnterpriseUCToken(arcgisSettings, userName, password),
                _ => new ArcgisTokenContract(false)
            };
        }

        /// <summary>
        /// Makes no network call. It succeeds when the portal URL is valid and the encrypted app
        /// id, its salt and the portal path are all present. The result carries the decrypted app
        /// id, and no token.
        /// </summary>
        private ArcgisTokenContract GenerateArcgisEnterpriseSSOToken(ArcgisSetting arcgisSettings)
        {
            var serverUrl = GetServerUrl(arcgisSettings);

            if (serverUrl == null)
            {
                return new ArcgisTokenContract(false)
                {
                    ErrorMessage = "ArcGIS_Connection_Status_Authentication_InvalidServerUrl",
                    ConnectionTargetType = arcgisSettings.AuthenticationTarget
                };
            }

            // Missing SSO configuration gives an unsuccessful contract without an ErrorMessage.
            // Only an invalid server URL sets a message key.
            if (arcgisSettings.AppIdValue.IsNullOrEmpty()
                || arcgisSettings.AppIdSalt.IsNullOrEmpty()
                || arcgisSettings.PortalPath.IsNullOrWhiteSpace())
            {
                return new ArcgisTokenContract(false)
                {
                    ServerUrl = serverUrl.ToString(),
                    ConnectionTargetType = ArcGISConnectionTargetEnum.ArcGISEnterpriseSSO
                };
            }

            var appId = RijndaelManagedEncryption.DecryptRijndael(arcgisSettings.AppIdValue, arcgisSettings.AppIdSalt);

            return new ArcgisTokenContract(true)
            {
                ServerUrl = serverUrl.ToString(),
                AppId = appId,
                ConnectionTargetType = ArcGISConnectionTargetEnum.ArcGISEnterpriseSSO
            };
        }

        /// <summary>
        /// Needs a user name (passed or stored) and a stored TokenServicePath. It returns a cached
        /// token when one is valid for this server, user and password; otherwise it requests one,
        /// caches it and returns it.
        /// </summary>
        private async Task<ArcgisTokenContract> GenerateArcgisEnterpriseUCToken(ArcgisSetting arcgisSettings, string username = null, string password = null)
        {
            var serverUrl = GetServerUrl(arcgisSettings);
            if (serverUrl == null)
            {
                return new ArcgisTokenContract(false)
                {
                    ErrorMessage = "ArcGIS_Connection_Status_Authentication_InvalidServerUrl",
                    ConnectionTargetType = arcgisSettings.AuthenticationTarget
                };
            }

            try
            {
                // TokenServicePath is required here because this flow has no fallback to the
                // sharing/rest URL, unlike RefreshArcgisToken.
                if ((arcgisSettings.UserName.IsNullOrEmpty() && username.IsNullOrEmpty()) || arcgisSettings.TokenServicePath.IsNullOrEmpty())
                {
                    return new ArcgisTokenContract(false)
                    {
                        ServerUrl = serverUrl.ToString(),
                        ConnectionTargetType = ArcGISConnectionTargetEnum.ArcGISEnterpriseUserCredentials
                    };
                }

                // Only a null username falls back to the stored name. A null or empty password
                // falls back to the stored encrypted password when it and its salt exist.
                var actualUsername = username ?? arcgisSettings.UserName;
                var actualPassword = password ?? string.Empty;
                if (actualPassword == "" && !arcgisSettings.Password.IsNullOrWhiteSpace() && !arcgisSettings.PasswordSalt.IsNullOrWhiteSpace())
                {
                    actualPassword = RijndaelManagedEncryption.DecryptRijndael(arcgisSettings.Password, arcgisSettings.PasswordSalt);
                }

                // Check cache first
                var cached = CheckCachedToken(serverUrl.ToString(), actualUsername, actualPassword);
                // A hit returns the cached expiry converted back to Unix milliseconds, which is
                // the same unit the token response uses.
                if (cached != null)
                {
                    return new ArcgisTokenContract(true)
                    {
                        ServerUrl = serverUrl.ToString(),
                        ConnectionTargetType = ArcGISConnectionTargetEnum.ArcGISEnterpriseUserCredentials,
                        Token = cached.Token,
                        Expires = cached.Expires.ToUnixTimeMilliseconds(),
                        UserName = cached.UserName,
                        Ssl = cached.Ssl,
                        ShouldAddToTrustedServers = arcgisSettings.ArcGISAuthenticationType == ArcGISAuthenticationTypeEnum.Token
                    };
                }

                var referer = GetReferer();
                // Configured minutes, with 0 when the key is absent. The same value is used for
                // the Online flow and for refresh.
                var expirationMinutes = configuration.GetValue<int>("TacticalMap:ArcgisTokenExpirationIntervalInMinutes");
                var tokenResult = await RequestTokenAsync(
                    arcgisSettings.TokenServicePath,
                    actualUsername,
                    actualPassword,
                    referer,
                    expirationMinutes);

                // A response without a token, but with no error object, reaches here as null and
                // counts as a failure without throwing.
                var success = tokenResult != null && !string.IsNullOrEmpty(tokenResult.Token);

                if (success)
                {
                    logger.Info($"Token generated for {actualUsername} at {serverUrl}");
                    CacheToken(serverUrl.ToString(), actualUsername, actualPassword, tokenResult);
                }
                else
                {
                    logger.Info($"Token generation failed for {actualUsername} at {serverUrl}");
                }

                // Returned even on failure. Token, Expires and Ssl are then null because
                // tokenResult was null.
                return new ArcgisTokenContract(success)
                {
                    ServerUrl = serverUrl.ToString(),
                    ConnectionTargetType = ArcGISConnectionTargetEnum.ArcGISEnterpriseUserCredentials,
                    Expires = tokenResult?.Expires,
                    ShouldAddToTrustedServers = arcgisSettings.ArcGISAuthenticationType == ArcGISAuthenticationTypeEnum.Token,
                    Ssl = tokenResult?.Ssl,
                    Token = tokenResult?.Token,
                    UserName = actualUsername
                };
            }
            catch (Exception ex)
            {
                // Every exception, including a TokenRequestException with ArcGIS details, ends as
                // an unsuccessful contract without an error message. The details only go to the
                // log.
                var siteId = await userSessionManager.GetCurrentSiteIdAuthorized();
                logger.ErrorWithId(ex, siteId);
                return new ArcgisTokenContract(false)
                {
                    ServerUrl = serverUrl.ToString(),
                    ConnectionTargetType =
                        ArcGISConnectionTargetEnum.ArcGISEnterpriseUserCredentials
                };
            }
        }

        /// <summary>
        /// Same shape as the Enterprise user-credential flow, but the token URL always comes from
        /// the configured Online REST URL. No TokenServicePath is required, and success or failure
        /// is not written to the info log.
        /// </summary>
        private async Task<ArcgisTokenContract> GenerateArcgisOnlineToken(ArcgisSetting arcgisSettings, string username = null, string password = null)
        {
            var serverUrl = GetServerUrl(arcgisSettings);
            if (serverUrl == null)
            {
                return new ArcgisTokenContract(false)
                {
                    ErrorMessage = "ArcGIS_Connection_Status_Authentication_InvalidServerUrl",
                    ConnectionTargetType = arcgisSettings.AuthenticationTarget
                };
            }

            try
            {
                // Only a user name is required. An empty password is still sent if neither a
                // passed nor a stored password exists.
                if (arcgisSettings.UserName.IsNullOrEmpty() && username.IsNullOrEmpty())
                {
                    return new ArcgisTokenContract(false)
                    {
                        ServerUrl = serverUrl.ToString(),
                        ConnectionTargetType = ArcGISConnectionTargetEnum.ArcGISOnline
                    };
                }

                var actualUsername = username ?? arcgisSettings.UserName;
                var actualPassword = password ?? string.Empty;
                if (actualPassword == "" && !arcgisSettings.Password.IsNullOrWhiteSpace() && !arcgisSettings.PasswordSalt.IsNullOrWhiteSpace())
                {
                    actualPassword = RijndaelManagedEncryption.DecryptRijndael(arcgisSettings.Password, arcgisSettings.PasswordSalt);
                }

                // Check cache first
                var cached = CheckCachedToken(serverUrl.ToString(), actualUsername, actualPassword);
                if (cached != null)
                {
                    return new ArcgisTokenContract(true)
                    {
                        ServerUrl = serverUrl.ToString(),
                        ConnectionTargetType = ArcGISConnectionTargetEnum.ArcGISOnline,
                        Token = cached.Token,
                        Expires = cached.Expires.ToUnixTimeMilliseconds(),
                        UserName = cached.UserName,
                        Ssl = cached.Ssl,
                        ShouldAddToTrustedServers = arcgisSettings.ArcGISAuthenticationType == ArcGISAuthenticationTypeEnum.Token
                    };
                }

                var referer = GetReferer();
                var expirationMinutes = configuration.GetValue<int>("TacticalMap:ArcgisTokenExpirationIntervalInMinutes");

                // For ArcGIS Online, use the sharing API endpoint
                var sharingRestUrl = GetSharingRestUrl(serverUrl);
                // Built from GetServerUrl's result, which for this target is the ArcGIS Online
                // REST URL from configuration.
                var tokenUrl = $"{sharingRestUrl}/generateToken";

                var tokenResult = await RequestTokenAsync(
                    tokenUrl,
                    actualUsername,
                    actualPassword,
                    referer,
                    expirationMinutes);

                var success = tokenResult != null && !string.IsNullOrEmpty(tokenResult.Token);
                if (success)
                {
                    CacheToken(serverUrl.ToString(), actualUsername, actualPassword, tokenResult);
                }

                return new ArcgisTokenContract(success)
                {
                    ServerUrl = serverUrl.ToString(),
                    ConnectionTargetType = ArcGISConnectionTargetEnum.ArcGISOnline,
                    Expires = tokenResult?.Expires,
                    ShouldAddToTrustedServers = arcgisSettings.ArcGISAuthenticationType == ArcGISAuthenticationTypeEnum.Token,
                    Ssl = tokenResult?.Ssl,
                    Token = tokenResult?.Token,
                    UserName = actualUsername
                };
            }
            catch (Exception ex)
            {
                var siteId = await userSessionManager.GetCurrentSiteIdAuthorized();
                logger.ErrorWithId(ex, siteId);
                return new ArcgisTokenContract(false)
                {
                    ServerUrl = serverUrl.ToString(),
                    ConnectionTargetType = ArcGISConnectionTargetEnum.ArcGISOnline
                };
            }
        }

        /// <summary>
        /// Posts a form-encoded generateToken request and parses the JSON reply. It throws on a
        /// non-success HTTP status or on a JSON error object, returns null when there is no token
        /// property, and otherwise returns the token, an optional expiry and the ssl flag.
        /// </summary>
        private async Task<TokenResponse> RequestTokenAsync(
            string tokenServiceUrl,
            string username,
            string password,
            string referer,
            int expirationMinutes)
        {
            // A client from the injected factory, whereas the Test methods' reachability checks
            // each create their own HttpClient.
            var client = httpClientFactory.CreateClient();

            var formData = new Dictionary<string, string>
            {
                ["username"] = username,
                ["password"] = password,
                ["referer"] = referer,
                ["f"] = "json"
            };

            // Zero or a negative value leaves out the expiration field, letting the token service
            // choose the lifetime.
            if (expirationMinutes > 0)
            {
                formData["expiration"] = expirationMinutes.ToString();
            }

            var response = await client.PostAsync(tokenServiceUrl,
                new FormUrlEncodedContent(formData));
            
            // Throws HttpRequestException for a non-2xx status. Callers' catch blocks turn that
            // into an unsuccessful result.
            response.EnsureSuccessStatusCode();

            var json = await response.Content.ReadAsStringAsync();
            using var doc = JsonDocument.Parse(json);
            var root = doc.RootElement;

            // ArcGIS can answer with HTTP 200 and an error object. This check turns that into a
            // TokenRequestException with the error message, or a generic message if there is none.
            if (root.TryGetProperty("error", out var errorElement))
            {
                var errorMessage = errorElement.TryGetProperty("message", out var msg) ? msg.GetString() : "Token generation failed";
                var detail = string.Empty;
                // Only the first entry of the details array is kept, as the exception's
                // ErrorDetail.
                if (errorElement.TryGetProperty("details", out var details) && details.GetArrayLength() > 0) detail = details[0].GetString() ?? string.Empty;
                
                throw new TokenRequestException(errorMessage, detail);
            }

            if (!root.TryGetProperty("token", out var tokenProp))
            {
                return null;
            }

            var token = tokenProp.GetString();
            // GetInt64 and GetBoolean throw if these properties have other JSON types. A missing
            // ssl property counts as false.
            var expires = root.TryGetProperty("expires", out var expProp) ? expProp.GetInt64() : (long?)null;
            var ssl = root.TryGetProperty("ssl", out var sslProp) && sslProp.GetBoolean();
            
            return new TokenResponse(token, expires, ssl);
        }

        /// <summary>
        /// Returns the entry only if the password matches and it expires more than one minute from
        /// now. An entry that is too close to its expiry is removed, so the next call requests a
        /// fresh token.
        /// </summary>
        private static CachedToken CheckCachedToken(string serverUrl, string username, string password)
        {
            var key = (serverUrl, username);
            if (!TokenCache.TryGetValue(key, out var cached) || cached.Password != password)
            {
                return null;
            }

            // 1-minute grace window
            if (DateTimeOffset.UtcNow.AddMinutes(1) < cached.Expires)
            {
                // For example, a token expiring 90 seconds from now is reused. One expiring 30
                // seconds from now fails the check, so it is evicted and null is returned.
                return cached; // reuse token
            }

            TokenCache.TryRemove(key, out _);
            return null;
        }

        /// <summary>
        /// Overwrites any existing entry for the same server and user, including one stored with a
        /// different password.
        /// </summary>
        private static void CacheToken(string serverUrl, string username, string password, TokenResponse tokenResult)
        {
            // Skips tokens without an expiry, because CheckCachedToken cannot judge when they go
            // stale.
            if (tokenResult is not { Token: not null, Expires: not null })
            {
                return;
            }

            // Treats the response's expires value as Unix milliseconds. ToUnixTimeMilliseconds
            // later reverses this for cache hits.
            var expires = DateTimeOffset.FromUnixTimeMilliseconds(tokenResult.Expires.Value);
            var entry = new CachedToken(
                tokenResult.Token,
                expires,
                tokenResult.Ssl,
                username,
                password);

            TokenCache[(serverUrl, username)] = entry;
        }

        /// <summary>
        /// Used only by RefreshArcgisToken.
        /// </summary>
        private string GetTokenServiceUrl(ArcgisSetting arcgisSettings, Uri serverUrl)
        {
            if (!string.IsNullOrEmpty(arcgisSettings.TokenServicePath))
            {
                return arcgisSettings.TokenServicePath;
            }

            // Fallback to constructing from server URL
            var sharingRestUrl = GetSharingRestUrl(serverUrl);
            return $"{sharingRestUrl}/generateToken";
        }

        /// <summary>
        /// Starts from the site settings and, for a Department or User type, replaces only the
        /// credentials with that entity's ArcGIS account when it has a user name. A Department type
        /// without an id returns the site settings unchanged.
        /// </summary>
        private async Task<ArcgisSetting> GetArcgisSettings(SettingAssignedToEntityTypeEnum? type, Guid? settingEntityId)
        {
            // FillAuthData writes into this object, so the returned settings carry the override
            // credentials alongside the site's portal and token paths.
            var arcgisSettings = await siteSettingsProvider.GetValueAsync(c => c.ArcgisSettings);

            // always use the settings saved at site level for ArcGIS portal path

            if (type is null || type == SettingAssignedToEntityTypeEnum.Site)
            {
                // Covers both a missing type and Site. No entity account is consulted.
                return arcgisSettings;
            }

            if (type == SettingAssignedToEntityTypeEnum.Department && settingEntityId != null)
            {
                var departmentArcGisAccount = await departmentSettingsProvider.GetValueAsync(settingEntityId.Value, d => d.ArcgisAccount);
                if (!string.IsNullOrEmpty(departmentArcGisAccount?.UserName))
                {
                    FillAuthData(arcgisSettings, departmentArcGisAccount);
                }
            }
            else if (type == SettingAssignedToEntityTypeEnum.User)
            {
                ArcgisAccountSetting userArcgisAccount;
                // A null id means the current user's account; otherwise the account of the user
                // with that id.
                if (settingEntityId is null)
                {
                    userArcgisAccount = await userSettingsProvider.GetValueAsync(d => d.ArcgisAccount);
                }
                else
                {
                    userArcgisAccount = await userSettingsProvider.GetValueAsync(settingEntityId.Value, d => d.ArcgisAccount);
                }

                if (!string.IsNullOrEmpty(userArcgisAccount?.UserName))
                {
                    FillAuthData(arcgisSettings, userArcgisAccount);
                }
            }

            return arcgisSettings;
        }

        /// <summary>
        /// Resolves settings for the current context. A user account with a user name takes
        /// precedence over the department account. Any exception is swallowed and gives null.
        /// </summary>
        private async Task<ArcgisSetting> GetArcgisSettings()
        {
            try
            {
                var arcgisSettings = await siteSettingsProvider.GetValueAsync(c => c.ArcgisSettings);
                if (arcgisSettings is null)
                {
                    return null;
                }

                // Read only after the site settings are known to exist, because the user or
                // department credentials are copied into them.
                var userArcgisAccount = await userSettingsProvider.GetValueAsync(d => d.ArcgisAccount);
                if (!string.IsNullOrEmpty(userArcgisAccount?.UserName))
                {
                    FillAuthData(arcgisSettings, userArcgisAccount);
                    return arcgisSettings;
                }

                // Reached only when the user account is missing or has no user name.
                var departmentArcGisAccount = await departmentSettingsProvider.GetValueAsync(d => d.ArcgisAccount);
                if (!string.IsNullOrEmpty(departmentArcGisAccount?.UserName))
                {
                    FillAuthData(arcgisSettings, departmentArcGisAccount);
                }

                return arcgisSettings;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Copies the user name, password and salt onto the site-level object in place. All other
        /// site fields, such as the portal path and authentication target, stay as they were.
        /// </summary>
        private static void FillAuthData(ArcgisAccountSetting siteAccount, ArcgisAccountSetting account)
        {
            siteAccount.UserName = account.UserName;
            siteAccount.Password = account.Password;
            siteAccount.PasswordSalt = account.PasswordSalt;
        }

        /// <summary>
        /// Reads the current request's Referer header and sends only its scheme, host and port in
        /// the token request's referer field.
        /// </summary>
        private string GetReferer()
        {
            var refererUri =
                new Uri(httpContextAccessor.HttpContext.Request.Headers["Referer"]
                    .ToString());
            // For example, a referer with a path and query keeps only the part before the path.
            return refererUri.GetLeftPart(UriPartial.Authority);
        }

        /// <summary>
        /// Picks the configured Online REST URL for the ArcGIS Online target and the portal path
        /// for any other target. It accepts only absolute http or https URLs with a non-blank host;
        /// anything else gives null.
        /// </summary>
        private Uri GetServerUrl(ArcgisSetting arcgisAccount)
        {
            var path = arcgisAccount.AuthenticationTarget == ArcGISConnectionTargetEnum.ArcGISOnline
                ? configuration.GetValue<string>("TacticalMap:ArcgisOnlineRestUrl")
                : arcgisAccount.PortalPath;

            return string.IsNullOrWhiteSpace(path)
                ? null
                : Uri.TryCreate(path, UriKind.Absolute, out var url) &&
                  (url.Scheme == Uri.UriSchemeHttp || url.Scheme == Uri.UriSchemeHttps) &&
                  !string.IsNullOrWhiteSpace(url.Host)
                    ? url
                    : null;
        }

        /// <summary>
        /// Uri.ToString prints a host-only URL with a trailing slash, so the separator is added
        /// only when the URL does not already end in one.
        /// </summary>
        private static Uri GetSharingRestUrl(Uri serverUrl) =>
            new($"{serverUrl}{(serverUrl.ToString().EndsWith('/') ? "sharing/rest" : "/sharing/rest")}");

        /// <summary>
        /// Expires is null when the reply had no expires property. Such tokens are returned to
        /// callers but never cached.
        /// </summary>
        private sealed record TokenResponse(string Token, long? Expires, bool Ssl);
    }
}
