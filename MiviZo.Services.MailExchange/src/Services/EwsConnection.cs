using System.Text;
using MiviZo.Services.Mail.Exchange.Models;
using Common.Logging;
using Microsoft.Graph;
using Microsoft.Graph.Models;
using Microsoft.Graph.Users.Item.SendMail;
using Microsoft.Kiota.Abstractions.Authentication;
using MimeKit;

namespace MiviZo.Services.Mail.Exchange.Services;

/// <summary>
/// Mailbox connection over Microsoft Graph. The settings and mailbox live in the (scoped)
/// IExchangeAppAuth, which also supplies the access token; Connect must run before the mailbox is
/// read or written.
/// </summary>
internal class EwsConnection : IEwsConnection
{
    /// <summary>
    /// Unread mails read per call; the rest wait for the next run.
    /// </summary>
    private const int MaximumNumberOfMessagesToLoad = 50;

    private readonly IExchangeAppAuth _appAuth;
    private readonly ILogger          _logger;

    private GraphServiceClient? _graphClient;

    public EwsConnection(IExchangeAppAuth appAuth, ILogger logger)
    {
        _appAuth = appAuth;
        _logger  = logger;
    }

    public void SetOAuthSettings(EwsOAuthSettings settings, string postbox)
    {
        _appAuth.SetConfig(settings, postbox);
    }

    /// <summary>
    /// Acquires a token (the mailbox user's delegated token when one is cached, else an app-only
    /// token) and builds the Graph client with it; any failure is logged and gives false.
    /// </summary>
    public async Task<bool> Connect()
    {
        try
        {
            var token = await _appAuth.GetAppAuthToken(ExchangeAppAuthScope.GraphApiDelegated);
            _graphClient = new GraphServiceClient(new BaseBearerTokenAuthenticationProvider(new AccessTokenProvider(token.AccessToken)));
            return true;
        }
        catch (Exception ex)
        {
            _logger.Error(ex, "Failed to connect to Exchange");
            _graphClient = null;
            return false;
        }
    }

    /// <summary>
    /// Unread mails of the inbox, oldest first, with their attachments and internet headers; the
    /// body is asked for as plain text.
    /// </summary>
    public async Task<List<EwsMail>> ReceiveEmail()
    {
        var client = GetClient();

        var response = await client.Users[GetMailbox()].MailFolders["inbox"].Messages.GetAsync(config =>
        {
            config.QueryParameters.Filter  = "isRead eq false";
            config.QueryParameters.Orderby = ["receivedDateTime"];
            config.QueryParameters.Top     = MaximumNumberOfMessagesToLoad;
            config.QueryParameters.Expand  = ["attachments"];
            config.QueryParameters.Select =
            [
                "id", "subject", "body", "bodyPreview", "from", "sender", "toRecipients", "ccRecipients",
                "receivedDateTime", "isRead", "importance", "conversationId", "internetMessageHeaders"
            ];
            config.Headers.Add("Prefer", "outlook.body-content-type=\"text\"");
        });

        return response?.Value?.Select(ToEwsMail).ToList() ?? new List<EwsMail>();
    }

    public async Task<bool> DeleteEmail(string emailId)
    {
        try
        {
            await GetClient().Users[GetMailbox()].Messages[emailId].DeleteAsync();
            return true;
        }
        catch (Exception ex)
        {
            _logger.Error(ex, $"Failed to delete e-mail {emailId}");
            return false;
        }
    }

    /// <summary>
    /// Sends the message as it is (MIME, base64 encoded), so its own headers such as Message-Id
    /// and In-Reply-To go out unchanged; any failure is logged and gives false.
    /// </summary>
    public async Task<bool> SendEmail(MimeMessage message)
    {
        try
        {
            var client = GetClient();
            var requestInformation = client.Users[GetMailbox()].SendMail.ToPostRequestInformation(new SendMailPostRequestBody());

            using var mimeStream = new MemoryStream();
            await message.WriteToAsync(mimeStream);
            var content = new MemoryStream(Encoding.ASCII.GetBytes(Convert.ToBase64String(mimeStream.ToArray())));
            requestInformation.SetStreamContent(content, "text/plain");

            await client.RequestAdapter.SendNoContentAsync(requestInformation);
            return true;
        }
        catch (Exception ex)
        {
            _logger.Error(ex, "Failed to send e-mail through Exchange");
            return false;
        }
    }

    public Task<string?> GetUserEmail()
    {
        return Task.FromResult(_appAuth.GetUserMailAddress());
    }

    private GraphServiceClient GetClient()
    {
        return _graphClient ?? throw new InvalidOperationException("Exchange connection is not established, call Connect first.");
    }

    private string GetMailbox()
    {
        return _appAuth.GetUserMailAddress() ?? throw new InvalidOperationException("Exchange mailbox is not set.");
    }

    private static EwsMail ToEwsMail(Message message)
    {
        var recipients = (message.ToRecipients ?? new List<Recipient>())
                         .Concat(message.CcRecipients ?? new List<Recipient>())
                         .Select(r => r.EmailAddress?.Address)
                         .Where(a => !string.IsNullOrEmpty(a));

        return new EwsMail
        {
            Id             = message.Id,
            Subject        = message.Subject,
            Body           = message.Body?.Content,
            Sender         = message.From?.EmailAddress?.Address ?? message.Sender?.EmailAddress?.Address,
            Recipients     = string.Join(";", recipients),
            ReceivedDate   = message.ReceivedDateTime,
            IsRead         = message.IsRead,
            Priority       = message.Importance,
            ConversationId = message.ConversationId,
            BodyPreview    = message.BodyPreview,
            Attachments = message.Attachments?
                                 .OfType<FileAttachment>()
                                 .Where(a => a.ContentBytes != null)
                                 .Select(a => new EwsMailAttachment
                                 {
                                     FileName    = a.Name ?? string.Empty,
                                     ContentType = a.ContentType ?? "application/octet-stream",
                                     Data        = a.ContentBytes!
                                 })
                                 .ToList() ?? new List<EwsMailAttachment>(),
            Headers = message.InternetMessageHeaders?
                             .Select(h => new EwsMailHeader { Name = h.Name, Value = h.Value })
                             .ToList() ?? new List<EwsMailHeader>()
        };
    }

    /// <summary>
    /// Hands the already acquired token to the Graph client's requests.
    /// </summary>
    private sealed class AccessTokenProvider : IAccessTokenProvider
    {
        private readonly string _accessToken;

        public AccessTokenProvider(string accessToken)
        {
            _accessToken = accessToken;
        }

        public AllowedHostsValidator AllowedHostsValidator { get; } = new();

        public Task<string> GetAuthorizationTokenAsync(Uri uri, Dictionary<string, object>? additionalAuthenticationContext = null, CancellationToken cancellationToken = default)
        {
            return Task.FromResult(_accessToken);
        }
    }
}
