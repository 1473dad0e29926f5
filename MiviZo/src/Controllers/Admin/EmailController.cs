/*
 * Manages the email configuration. Plain create, read, update and delete, plus inbox and outbox
 * connection tests, pass straight to the email service, while two Exchange endpoints run an OAuth
 * flow. The auth callback configures app authentication, redeems the authorization code, and
 * connects over EWS to learn the signed-in user's address. It then rewrites the stored
 * configuration as an Exchange OAuth one with that address and the submitted settings. The status
 * endpoint repeats the same validation and setup to report whether mail can be received, and a
 * static semaphore lets only one callback run at a time.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using MiviZo.Attributes.Authorization;
using MiviZo.Services.Mail.Exchange;
using MiviZo.Services.Mail.Exchange.Models;
using MiviZo.Services.Mail.Exchange.Services;
using Common.Enums;
using Common.Logging;
using DomainServices.Contracts.Administration.EmailDetails;
using DomainServices.Interfaces.Administration.EmailDetails;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Identity.Client;

namespace MiviZo.Controllers.Admin;

[ApiController]
[Authorize]
[Route("api/admin/email-configuration")]
[HasLicenseFeature("Email")]
public class EmailController : ControllerBase
{
    /// <summary>
    /// It is static because a controller instance lives for one request; sharing it across
    /// instances makes the one-at-a-time rule apply to the whole process.
    /// </summary>
    private static readonly SemaphoreSlim _authCallbackLock = new(1, 1);
    private readonly IEmailService emailService;
    private readonly IExchangeAppAuth appAuth;
    private readonly IEwsConnection ewsConnection;
    private readonly ILogger _logger;

    public EmailController(IEmailService emailService, IExchangeAppAuth appAuth, IEwsConnection ewsConnection, ILogger logger)
    {
        this.emailService = emailService;
        this.appAuth = appAuth;
        this.ewsConnection = ewsConnection;
        _logger = logger;
    }

    [HttpGet]
    public async Task<IActionResult> Get()
    {
        var result = await emailService.GetAsyncOrDefault();
        return Ok(result);
    }

    [HttpPost]
    public async Task<IActionResult> Post([FromBody] EmailFormInputContract addOrEditContract)
    {
        // Post, Put and Delete all pass oldFooterSetting as true; the callback's EditAsync call
        // below leaves that argument out.
        var response = await emailService.AddAsync(addOrEditContract, oldFooterSetting: true);
        return Ok(response);
    }

    [HttpPut]
    public async Task<IActionResult> Put([FromBody] EmailFormInputContract putEmailConfigContract)
    {
        var response = await emailService.EditAsync(putEmailConfigContract, oldFooterSetting: true);
        return Ok(response);
    }

    [HttpPost("connection/test/inbox")]
    public async Task<IActionResult> TestInboxConnection([FromBody] TestInboxConnectionContract connectionContract)
    {
        var response = await emailService.TestInboxConnectionAsync(connectionContract);
        return Ok(response);
    }

    [HttpPost("connection/test/outbox")]
    public async Task<IActionResult> TestOutboxConnection([FromBody] TestOutboxConnectionContract connectionContract)
    {
        var response = await emailService.TestOutboxConnectionAsync(connectionContract);
        return Ok(response);
    }

    [HttpDelete("{id}")]
    public async Task<IActionResult> Delete(Guid id)
    {
        var response = await emailService.DeleteAsync(id, oldFooterSetting: true);
        return Ok(response);
    }

    [HttpPost("ews/auth/callback")]
    public async Task<IActionResult> AuthCallback([FromBody] EwsRequestBody config)
    {
        // A zero timeout makes the wait return at once, so a second concurrent callback gets 409
        // instead of queueing. This return sits before the try, so the finally never releases a
        // lock this call did not take.
        if (!await _authCallbackLock.WaitAsync(TimeSpan.Zero))
        {
            return Conflict("Authentication callback is already in progress");
        }

        try
        {
            // Validation stops at the first failure, in this order: settings, secret, tenant, app
            // id, each answering 400.
            var ewsSettings = config.Settings;
            if (ewsSettings == null)
            {
                return BadRequest("Exchange settings not found");
            }
            
            if (string.IsNullOrWhiteSpace(ewsSettings.ClientSecret))
            {
                return BadRequest("Client ID or Client Secret is not set");
            }

            if (string.IsNullOrWhiteSpace(ewsSettings.TenantId))
            {
                return BadRequest("Tenant ID is not set");
            }

            if (string.IsNullOrWhiteSpace(ewsSettings.AppId))
            {
                return BadRequest("App ID is not set");
            }

            // 1. Inicializě aplikaci Exchange
            appAuth.SetConfig(ewsSettings, config.User);

            // The code is redeemed with the configuration set just above, so SetConfig has to run
            // first.
            AuthenticationResult? flow = await appAuth.AcquireTokenWithAuthCode(ExchangeAppAuthScope.ExchangeAccessAsUser, config.AuthCode);
            if (flow == null)
            {
                return BadRequest("Failed to start device flow");
            }


            // The connection gets the same settings and user before connecting, and the address it
            // reports becomes the stored email address.
            ewsConnection.SetOAuthSettings(ewsSettings, config.User);
            await ewsConnection.Connect();
            var userEmail = await ewsConnection.GetUserEmail();
            
            // The current settings are read so the rewrite keeps their Id, sender identification
            // and footer, replacing only the address, the type and the serialized Exchange
            // settings.
            GetEmailContract settings = await emailService.GetAsyncOrDefault();
            
            var putEmailConfigContract = new EmailFormInputContract
            {
                Id = settings.Id,
                EmailAddress = userEmail,
                EmailConfigurationType = Enums.EEmailConfigurationType.ExchangeOAuth,
                SenderIdentification = settings.AddressDetails?.SenderIdentification,
                ConfigurationProps = EwsOAuthSettings.ToJson(ewsSettings),
                FooterOrganization = settings.Footer?.Organization,
                FooterText = settings.Footer?.Text
            };
            
            await emailService.EditAsync(putEmailConfigContract);

            // success reflects only whether the token result carries an access token; the
            // configuration has already been saved by this point.
            return Ok(new { success = flow.AccessToken != null, email = userEmail });
        }
        catch (Exception ex)
        {
            // Any failure after the lock is taken is logged and turned into a generic 500, and the
            // finally still frees the lock.
            _logger.Error(ex);
            return StatusCode(500, "Internal server error");
        }
        finally
        {
            _authCallbackLock.Release();
        }
    }

    /// <summary>
    /// This endpoint is not guarded by the semaphore, so it can run alongside a callback.
    /// </summary>
    [HttpPost("ews/auth/status")]
    public async Task<IActionResult> CheckStatus([FromBody] EwsRequestBody config)
    {
        try
        {
            var ewsSettings = config.Settings;

            if (ewsSettings == null)
            {
                return BadRequest("Exchange settings not found");
            }

            if (string.IsNullOrWhiteSpace(ewsSettings.ClientSecret))
            {
                return BadRequest("Client ID or Client Secret is not set");
            }

            if (string.IsNullOrWhiteSpace(ewsSettings.TenantId))
            {
                return BadRequest("Tenant ID is not set");
            }

            if (string.IsNullOrWhiteSpace(ewsSettings.AppId))
            {
                return BadRequest("App ID is not set");
            }

            // Both the app auth and the connection are configured before Connect, the same setup
            // the callback uses.
            appAuth.SetConfig(ewsSettings, config.User);
            ewsConnection.SetOAuthSettings(ewsSettings, config.User);
            
            var res = await ewsConnection.Connect();

            if (!res)
            {
                return Ok(new { success = false });
            }

            var messages = await ewsConnection.ReceiveEmail();

            // Only a null result counts as failure; any non-null result reports success.
            if (messages == null)
            {
                return Ok(new { success = false });
            }

            return Ok(new { success = true });
        }
        catch (Exception ex)
        {
            // Errors come back as 200 with success set to false and the exception message, unlike
            // the callback's 500.
            _logger.Error(ex);
            return Ok(new { success = false, error = ex.Message });
        }
    }

    /// <summary>
    /// Request body shared by both Exchange endpoints: AuthCode is read only by the callback, while
    /// User and Settings configure both.
    /// </summary>
    public class EwsRequestBody
    {
        public string? AuthCode { get; set; }
        public string? User { get; set; }
        public EwsOAuthSettings? Settings { get; set; }
    }
}
