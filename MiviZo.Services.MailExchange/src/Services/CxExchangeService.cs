using MiviZo.Services.Mail.Exchange.Models;
using MimeKit;

namespace MiviZo.Services.Mail.Exchange.Services;

/// <summary>
/// Sends, receives and deletes mail of one mailbox through the Exchange connection.
/// </summary>
internal class CxExchangeService : ICxExchangeService
{
    private readonly IEwsConnection _connection;

    public CxExchangeService(IEwsConnection connection)
    {
        _connection = connection;
    }

    public async Task<bool> Connect(EwsOAuthSettings settings, string postbox)
    {
        _connection.SetOAuthSettings(settings, postbox);
        return await _connection.Connect();
    }

    public Task<bool> SendEmail(MimeMessage message)
    {
        return _connection.SendEmail(message);
    }

    public Task<List<EwsMail>> ReceiveEmail()
    {
        return _connection.ReceiveEmail();
    }

    public Task<bool> DeleteEmail(string emailId)
    {
        return _connection.DeleteEmail(emailId);
    }
}
