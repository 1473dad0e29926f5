/*
 * Handles login through an external OpenID Connect provider under api/auth/external-login. An
 * anonymous probe tells the client whether the provider is configured and which client settings to
 * use. The client then either posts an authorization code, which is exchanged at the provider's
 * token endpoint for tokens whose ID token is validated and returned, or posts an ID token, whose
 * user id claim is used to fetch login details and log in. Every path reloads provider settings
 * from the login service and reads the provider's discovery document through a configuration
 * manager held in static fields shared by all requests.
 */
using System.IdentityModel.Tokens.Jwt;
using System.Text.Json;
using MiviZo.Attributes.Authorization;
using Common.Enums;
using DomainServices.Contracts.Security;
using DomainServices.Interfaces.Security;
using DomainServices.Settings.Sites.Types;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Microsoft.IdentityModel.Protocols;
using Microsoft.IdentityModel.Protocols.OpenIdConnect;
using Microsoft.IdentityModel.Tokens;

namespace MiviZo.Controllers.Security;

[ApplicationModule(ApplicationModuleEnum.Security)]
[IgnoreLicenseIsValidFilter]
[Route("api/auth/external-login")]
public class ExternalIdentityProviderController : ControllerBase
{
    private readonly ILoginService loginService;
    private readonly IHttpClientFactory httpClientFactory;
    private readonly ISecurityService securityService;
    /// <summary>
    /// Static, so one manager and its cached discovery data serve every controller instance; it is
    /// rebuilt only when the discovery URL differs from _lastConfigUrl.
    /// </summary>
    private static ConfigurationManager<OpenIdConnectConfiguration>? _configManager;
    private static string? _lastConfigUrl;

    public ExternalIdentityProviderController(
        ILoginService loginService, 
        IHttpClientFactory httpClientFactory,
        ISecurityService securityService)
    {
        this.loginService = loginService;
        this.httpClientFactory = httpClientFactory;
        this.securityService = securityService;
    }

    [HttpGet("active")]
    [AllowAnonymous]
    public async Task<ActionResult> ExternalLoginActive(CancellationToken cancellation = default)
    {
        ExternalIdentityProviderSettings providerConfig;

        try
        {
            providerConfig = await loginService.GetExternalIdentityProviderSettings();
        }
        catch (Exception)
        {
            // A settings failure answers a bare false instead of the object shape used below, so
            // the client must accept both.
            return Ok(false);
        }

        // Active needs IsEnabled and a non-empty ProviderAuthUrl; for example, enabled with an
        // empty auth URL gives Active = false.
        var active = providerConfig is {IsEnabled: true, ProviderAuthUrl: {Length: > 0 } };

        if(!active)
        {
            // When inactive only the flag is returned, so no client id or provider URLs are sent.
            return Ok(new
            {
                Active = active
            });
        }

        var authUrl = providerConfig.ProviderAuthUrl;
        var logoutUrl = providerConfig.ProviderLogoutUrl;

        // Scope and response type are fixed to the OpenID authorization code flow; UsePKCE tells
        // the client whether to generate a code verifier.
        return Ok(new
        {
            Active = active,
            AuthUrl = authUrl,
            LogoutUrl = logoutUrl,
            ClientId = providerConfig.ClientId,
            Scope = "openid profile email",
            ResponseType = "code",
            UsePKCE = providerConfig.UsePKCE
        });
    }
    
    [HttpPost("code")]
    [AllowAnonymous]
    public async Task<ActionResult> ExternalLoginViaCode([FromBody]ExternalLoginDto dto, CancellationToken cancellation = default)
    {
        ExternalIdentityProviderSettings providerConfig;

        try
        {
            providerConfig = await loginService.GetExternalIdentityProviderSettings();
        }
        catch (Exception ex)
        {
            // Unlike the probe, a settings failure here gives 400.
            return BadRequest();
        }
        

        var oidcConfig = await GetOpenIdConnectConfiguration(cancellation, providerConfig);
        var tokenClient = httpClientFactory.CreateClient("oidcTokenClient");
        var tokenEndpoint = oidcConfig.TokenEndpoint;
        
        // Standard OAuth 2.0 authorization_code grant; redirect_uri must equal the one the client
        // used at the authorize step or the provider rejects the exchange.
        var requestParams = new Dictionary<string, string>
                {
                    { "grant_type", "authorization_code" },
                    { "code", dto.Code },
                    { "redirect_uri", dto.RedirectUri },
                    { "client_id", providerConfig.ClientId }
                };

        // The code verifier is sent only when the client supplied one, and the client secret only
        // when one is configured, so both public PKCE clients and confidential clients work.
        if (!string.IsNullOrEmpty(dto.CodeVerifier))
        {
            requestParams.Add("code_verifier", dto.CodeVerifier);
        }

        if (!string.IsNullOrEmpty(providerConfig.ClientSecret))
        {
            requestParams.Add("client_secret", providerConfig.ClientSecret);
        }

        var response = await tokenClient.PostAsync(tokenEndpoint, new FormUrlEncodedContent(requestParams), cancellation);

        // Any non-success status from the token endpoint becomes 401; the provider's error body is
        // not read.
        if (!response.IsSuccessStatusCode)
        {
            return Unauthorized();
        }

        var payload = await response.Content.ReadFromJsonAsync<JsonElement>(cancellation);
        var idToken = payload.GetProperty("id_token").GetString();
        var accessToken = payload.GetProperty("access_token").GetString();

        // Both tokens must be present and non-empty, although only the ID token is validated and
        // returned.
        if(string.IsNullOrEmpty(idToken) || string.IsNullOrEmpty(accessToken))
        {
            return Unauthorized();
        }

        try
        {
            // The value returned as Email is whatever claim ClaimUserId names, so it is an email
            // only if the settings point at such a claim.
            var email = ValidateOpenIdToken(oidcConfig, providerConfig, idToken);

            return Ok(new {
                Success = true,
                ValidatedIdToken = idToken, 
                Email = email 
            });
        }
        catch (Exception ex)
        {
            return Unauthorized();
        }
    }


    /// <summary>
    /// One body shape serves all POST actions: the code exchange reads Code, RedirectUri and
    /// CodeVerifier, the token-based actions read Token, and the login also reads DepartmentId.
    /// </summary>
    public class ExternalLoginDto
    {
        public string? Code { get; set; } // authorization code
        public string? Token { get; set; } // direct id_token
        public string? Iss { get; set; }
        public string? RedirectUri { get; set; } // for code exchange
        public string? CodeVerifier { get; set; } // for PKCE
        public Guid? DepartmentId { get; set; }
    }

    /// <summary>
    /// Validates the posted ID token and looks up the application login linked to its user id
    /// claim; an unknown user, or one without a login, gets 200 with success false rather than 401.
    /// </summary>
    [HttpPost("login-details")]
    public async Task<IActionResult> GetLoginDetails([FromBody] ExternalLoginDto dto, CancellationToken cancellation = default)
    {

        var (externalUserId, earlyReturn) = await ValidateAndGetExternalUserId(dto, cancellation);
        // earlyReturn holds a 400 or 401; its inner Result is returned because this action returns
        // IActionResult.
        if (earlyReturn != null) return earlyReturn.Result!;

        var user = await securityService.GetLoginDetailsByExternalId(externalUserId);

        if (user == null || user.Login == null)
        {
            return Ok(new
            {
                success = false,
                error = "invalid_login"
            });
        }

        return Ok(user);

    }

    [HttpPost("user-departments")]
    public async Task<IActionResult> GetUserDepartments([FromBody] UserSiteContract userSiteContract)
    {
        // Unlike the neighbouring actions this one takes no token and simply forwards the user and
        // site contract to the security service.
        var userDepartmentsInfo = await securityService.GetUserDepartmentsInfoWithCheckingLicenseAndAuthUser(new UserSiteWrapperContract(userSiteContract));
        return Ok(userDepartmentsInfo);
    }
    
    [HttpPost]
    public async Task<ActionResult<LoginResultContract>> ExternalLogin([FromBody] ExternalLoginDto dto, CancellationToken cancellation = default)
    {
        var (externalUserId, earlyReturn) = await ValidateAndGetExternalUserId(dto, cancellation);
        if (earlyReturn != null) return earlyReturn;

        try
        {
            // The id Superuser is refused before any lookup, even when its token is valid.
            if(externalUserId == "Superuser")
            {
                return Unauthorized();
            }

            var user = await securityService.GetLoginDetailsByExternalId(externalUserId);

            if(user == null || user.Login == null)
            {
                return Unauthorized();
            }

            // Login and site come from the stored user record, not from the client; only the
            // department is taken from the request.
            var loginContract = new ExternalIdentityProviderLoginContract
            {
                ExternalUserId = externalUserId,
                Login = user.Login,
                Site = user.SiteCode,
                DepartmentStationId = dto.DepartmentId
            };

            var loginWrapper = new LoginWrapperContract(loginContract);
            var resp = await loginService.LoginUser(loginWrapper, true);

            // Only a response that is neither authenticated nor a multiple-session case becomes
            // invalid_login; a multiple-session response is passed back as Success so the client
            // can handle it.
            if (!resp.IsAuthenticated && !resp.IsMultipleUserSession)
            {
                return Ok(new
                {
                    ExternalUserId = externalUserId,
                    Error = "invalid_login"
                });
            }

            return Ok(new
            {
                Success = true,
                Result = resp,
                ExternalUserId = externalUserId
            });
        }
        catch (Exception ex)
        {
            return Unauthorized();
        }
    }

    /// <summary>
    /// Returns either the claim value with a null earlyReturn, or an error result: 400 when
    /// settings cannot be loaded and 401 when the token fails validation. A token that validates
    /// but lacks the ClaimUserId claim yields a null id with no early return.
    /// </summary>
    private async Task<(string? externalUserId, ActionResult<LoginResultContract>? earlyReturn)> ValidateAndGetExternalUserId(
        ExternalLoginDto dto,
        CancellationToken cancellation)
    {
        var externalToken = dto.Token;

        ExternalIdentityProviderSettings providerConfig;
        try
        {
            providerConfig = await loginService.GetExternalIdentityProviderSettings();
        }
        catch (Exception ex)
        {
            return (null, BadRequest());
        }

        var oidcConfig = await GetOpenIdConnectConfiguration(cancellation, providerConfig);

        string externalUserId = string.Empty;
        try
        {
            externalUserId = ValidateOpenIdToken(oidcConfig, providerConfig, externalToken);
        }
        catch (Exception ex)
        {
            return (externalUserId, Unauthorized());
        }

        return (externalUserId, null);
    }

    /// <summary>
    /// Checks the signature against the discovery signing keys, the issuer against the discovery
    /// issuer, the lifetime, and the audience against ValidAudience with a trailing slash ignored.
    /// It throws on any failure. JwtSecurityTokenHandler maps inbound claim types by default, so
    /// ClaimUserId must match the mapped name.
    /// </summary>
    private static string? ValidateOpenIdToken(OpenIdConnectConfiguration oidcConfig, 
        ExternalIdentityProviderSettings provider, string? externalToken)
    {
        var handler = new JwtSecurityTokenHandler();

        var validationParameters = new TokenValidationParameters
        {
            ValidateIssuer = true,
            ValidIssuer = oidcConfig.Issuer,
            IssuerSigningKeys = oidcConfig.SigningKeys,
            ValidateLifetime = true,
            IgnoreTrailingSlashWhenValidatingAudience = true,
            ValidateAudience = true,
            ValidAudience = provider.ValidAudience
        };

        var principal = handler.ValidateToken(externalToken, validationParameters, out var validatedToken);

        var externalLoginId = principal.FindFirst(provider.ClaimUserId)?.Value;
        
        
        return externalLoginId;
    }
    
    /// <summary>
    /// Uses ProviderOpenIdConfigurationUrl when set, otherwise ProviderUri followed by
    /// /.well-known/openid-configuration; a ProviderUri ending in a slash would yield a double
    /// slash.
    /// </summary>
    private static async Task<OpenIdConnectConfiguration> GetOpenIdConnectConfiguration(
            CancellationToken cancellation,
            ExternalIdentityProviderSettings provider)
    {
        var documentRetriever = new HttpDocumentRetriever();

        var openIdUrl = provider.ProviderOpenIdConfigurationUrl;

        if(string.IsNullOrEmpty(openIdUrl))
            openIdUrl = $"{provider.ProviderUri}/.well-known/openid-configuration";

        // Dropping the manager on a URL change keeps keys and issuer from an old provider from
        // being used after the settings change.
        if (_lastConfigUrl != openIdUrl)
            _configManager = null;

        _configManager ??= new ConfigurationManager<OpenIdConnectConfiguration>(
                    openIdUrl,
                    new OpenIdConnectConfigurationRetriever(),
                    documentRetriever);

        _lastConfigUrl = openIdUrl;

        // ConfigurationManager caches the fetched document and signing keys and refetches only
        // after its refresh interval, so most calls make no network request.
        var oidcConfig = await _configManager.GetConfigurationAsync(cancellation);

        return oidcConfig;
    }
}
