/*
 * Acquires tokens for the configured app through MSAL and attaches a postbox-keyed token cache
 * from CxTokenCacheFactory to each client it builds. SetConfig must run first, because every token
 * method throws ArgumentNullException while no settings are stored. Each call builds a fresh
 * client, so only the stored settings, the postbox and the cache carry state between calls. It
 * supports three paths: redeeming an authorization code, a device code flow that returns the user
 * code while polling continues, and an app-only token that first tries a silent delegated token.
 */
using MiviZo.Services.Mail.Exchange.Extensions;
using Common.Logging;
using Microsoft.Identity.Client;

namespace MiviZo.Services.Mail.Exchange.Services;

/// <summary>
/// ExchangeAccessAsUser shares GraphApiDelegated's value, so the switch in GetScopes and the
/// delegated check in GetAppAuthToken treat both names as one.
/// </summary>
public enum ExchangeAppAuthScope
{
    GraphApi,
    Outlook,
    GraphApiDelegated,

    /// <summary>
    /// Delegated access as the mailbox user, the name the authorisation code callback uses; the
    /// same scopes as GraphApiDelegated.
    /// </summary>
    ExchangeAccessAsUser = GraphApiDelegated
}

public interface IExchangeAppAuth {
    /// <summary>
    ///     Acquires an access token for an app that has been granted Application API permissions
    ///     in Microsoft Graph at the tenant level. This means that there's no user interaction to acquire
    ///     the access token.
    ///     Before you can use an app to access a user's data, a Tenant Admin needs to grant the
    ///     required access permissions to the app. For details, see:
    ///     https://learn.microsoft.com/en-in/exchange/client-developer/exchange-web-services/how-to-grant-access-to-mailboxes-and-documents-in-ews-to-oauth-client-in-exchange-online
    /// </summary>
    Task<AuthenticationResult> GetAppAuthToken(ExchangeAppAuthScope targetScope);
    string?                    GetUserMailAddress();
    void SetConfig(EwsOAuthSettings settings, string postbox);

    /// <summary>
    ///     Acquire an access token with authorization code (PKCE)
    /// </summary>
    Task<AuthenticationResult> AcquireTokenWithAuthCode(ExchangeAppAuthScope target, string authCode);

    /// <summary>
    ///     Sets Application Public Session Data (MailAddress)
    /// </summary>
    void SetPostbox(string postbox);
}

internal class ExchangeAppAuth : IExchangeAppAuth {

    #region Private Fields

    private readonly CxTokenCacheFactory _account_token_cache_factory;
    private readonly ILogger             _logger;

    /// <summary>
    /// Both stay null until SetConfig runs, or until SetPostbox runs for the postbox; the postbox
    /// is the key handed to the token cache factory.
    /// </summary>
    private          EwsOAuthSettings? _config;
    private          string?           _postbox;

    #endregion

    #region Constructors

    public ExchangeAppAuth(CxTokenCacheFactory tokenCacheFactory, ILogger logger) {
        _account_token_cache_factory = tokenCacheFactory;
        _logger                      = logger;
    }

    #endregion

    #region Private Methods

    /// <summary>
    /// Delegated access asks for the OpenID Connect scopes plus the mail permissions, with
    /// offline_access so that a refresh token is issued. The app-only targets use a resource's
    /// .default scope, which is the form the client credentials flow accepts.
    /// </summary>
    private string[] GetScopes(ExchangeAppAuthScope scope) {
        switch (scope) {
            case ExchangeAppAuthScope.GraphApiDelegated:
                return [
                    "openid",
                    "profile",
                    "email",
                    "offline_access",
                    "Mail.ReadWrite",
                    "Mail.Send"
                ];
            case ExchangeAppAuthScope.GraphApi:
                return [
                    "https://graph.microsoft.com/.default"
                ];
            case ExchangeAppAuthScope.Outlook:
                return [
                    "https://outlook.office365.com/.default"
                ];
            default:
                throw new ArgumentOutOfRangeException(nameof(scope), scope, null);
        }
    }

    #endregion

    public async Task<AuthenticationResult> AcquireTokenWithAuthCode(ExchangeAppAuthScope target, string authCode) {
        if (_config == null) throw new ArgumentNullException(nameof(_config), "EwsOAuthSettings cannot be null");

        var        scopes = GetScopes(target);
        var        config = _config;
        // The null-forgiving operator assumes that SetConfig or SetPostbox has stored a postbox,
        // because it is used as the cache key.
        var        mailAddress = GetUserMailAddress()!;
        
        var cca = ConfidentialClientApplicationBuilder
                  .Create(config.AppId)
                  .WithClientSecret(config.ClientSecret)
                  .WithTenantId(config.TenantId)
                  .WithRedirectUri(config.RedirectUri)
                  .Build()
                  .WithDatabaseTokenCache(mailAddress, _account_token_cache_factory);
        
        // Redeems the code for the delegated scopes. MSAL writes the resulting tokens to the
        // client's user token cache, which is the one handed to the factory.
        return await cca.AcquireTokenByAuthorizationCode(scopes, authCode).ExecuteAsync().ConfigureAwait(false);
    }

    /// <summary>
    /// Uses a public client without a secret, and returns as soon as MSAL reports the user code
    /// rather than waiting for sign-in to finish.
    /// </summary>
    public async Task<DeviceCodeResult> AcquireTokenWithDeviceCode(ExchangeAppAuthScope targetScope) {
        if (_config == null) throw new ArgumentNullException(nameof(_config), "EwsOAuthSettings cannot be null");

        var        config = _config;
        var        scopes = GetScopes(targetScope);
        var        mailAddress = GetUserMailAddress()!;
        
        var publicClientApp = PublicClientApplicationBuilder.Create(config.AppId)
                                              .WithTenantId(config.TenantId)
                                              .Build()
                                              .WithDatabaseTokenCache(mailAddress, _account_token_cache_factory);
        
        // The completion source links MSAL's callback to this method's result: it completes when
        // the code arrives, or faults if polling fails before that.
        var deviceCodeTcs = new TaskCompletionSource<DeviceCodeResult>();
        var acquireToken = publicClientApp.AcquireTokenWithDeviceCode(scopes, codeResult => {
            // The guard stops a second callback from calling SetResult on a task that has already
            // completed, which would throw.
            if (!deviceCodeTcs.Task.IsCompleted) deviceCodeTcs.SetResult(codeResult);
            return Task.CompletedTask;
        });

        // The user has 15 minutes to sign in; after that, cancellation surfaces as
        // OperationCanceledException inside the background task.
        var cts = new CancellationTokenSource(TimeSpan.FromMinutes(15));

        // The polling runs in the background and is not awaited. Errors raised after the code was
        // returned are only logged, because TrySetException does nothing on a completed task.
        _ = Task.Run(async () => {
            try {
                var authResult = await acquireToken.ExecuteAsync(cts.Token).ConfigureAwait(false);
                if (authResult != null) {
                    Console.WriteLine("Access token acquired");
                }
            } catch (OperationCanceledException ex) {
                _logger.Error(ex, "Token acquisition timed out");
                deviceCodeTcs.TrySetException(ex);
            } catch (MsalServiceException ex) {
                _logger.Error(ex, "Device code flow failed");
                deviceCodeTcs.TrySetException(ex);
            } catch (Exception ex) {
                _logger.Error(ex, "Device code flow failed");
                deviceCodeTcs.TrySetException(ex);
            }
        }, cts.Token).ConfigureAwait(false);

        // Wait until the device code callback fires
        return await deviceCodeTcs.Task;
    }

    /// <summary>
    /// Gets an App-Only Auth Token by targetScope
    /// </summary>
    public async Task<AuthenticationResult> GetAppAuthToken(ExchangeAppAuthScope targetScope) {
        if (_config == null) {
            throw new ArgumentNullException(nameof(_config), "EwsOAuthSettings cannot be null");
        }

        var        config = _config;
        var        mailAddress = GetUserMailAddress();
            
        var cca = ConfidentialClientApplicationBuilder
                  .Create(config.AppId)
                  .WithClientSecret(config.ClientSecret)
                  .WithTenantId(config.TenantId)
                  .WithRedirectUri(config.RedirectUri)
                  .Build()
                  .WithDatabaseTokenCache(mailAddress, _account_token_cache_factory);
        
        // For delegated requests, this first tries a silent token for the account id the cache
        // factory holds for this postbox. Any failure in that attempt is swallowed, and the method
        // falls through to the app-only token.
        if (targetScope == ExchangeAppAuthScope.GraphApiDelegated) {
            var delegatedScopes = GetScopes(targetScope);
            try {
                var accountId = await _account_token_cache_factory.GetAccountId(mailAddress);
                
                if(accountId != null ) {
                    var acct = await cca.GetAccountAsync(accountId);
                    if (acct != null) {
                        var res = await cca.AcquireTokenSilent(delegatedScopes, acct).ExecuteAsync().ConfigureAwait(false);;
                        if (res != null) {
                            return res;
                        }
                    }
                }
            }
            catch {
            }
        }
        // Here delegated maps to the Graph .default scope, so a failed silent attempt yields an
        // application token instead. Example: GraphApiDelegated with no stored account id leaves
        // accountId null and returns a client credentials token for Graph .default. Outlook skips
        // the silent step and uses its own .default scope.
        var scopes = GetScopes(targetScope == ExchangeAppAuthScope.GraphApiDelegated ? ExchangeAppAuthScope.GraphApi : targetScope);
        return await cca.AcquireTokenForClient(scopes).ExecuteAsync().ConfigureAwait(false);
    }

    /// <summary>
    /// Gets the User Mail Address for which this App is authorized
    /// </summary>
    public string? GetUserMailAddress() {
        // Returns the last stored postbox, or null if none has been set.
        return _postbox;
    }

    /// <summary>
    /// Sets the Postbox, which should be present in IExchangeSettings
    /// </summary>
    public void SetPostbox(string postbox) {
        // Replaces only the postbox, so later clients cache under the new address while the stored
        // settings stay as they are.
        _postbox = postbox ?? throw new ArgumentNullException(nameof(postbox), "Postbox cannot be null");
    }

    public void SetConfig(EwsOAuthSettings settings, string postbox) {
        // The settings are stored before the postbox is checked, so a null postbox throws after
        // the new settings are already in place.
        _config  = settings ?? throw new ArgumentNullException(nameof(settings), "EwsOAuthSettings cannot be null");
        _postbox = postbox ?? throw new ArgumentNullException(nameof(postbox), "Postbox cannot be null");
    }
}
