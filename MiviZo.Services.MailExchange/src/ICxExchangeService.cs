using MiviZo.Services.Mail.Exchange.Models;

using MimeKit;

namespace MiviZo.Services.Mail.Exchange;

/// <summary>
///     Provides functionality for sending emails using Exchange Web Services (EWS)
///     CxExchangeService abstraction
/// </summary>
public interface ICxExchangeService
{
    /// <summary>
    ///     Asynchronously establishes a connection to the email server and returns a Boolean value indicating whether the
    ///     operation was successful.
    /// </summary>
    Task<bool> Connect(EwsOAuthSettings settings, string postbox);

    /// <summary>
    ///     Asynchronously sends an email using the configured email service and returns a Boolean value indicating whether the
    ///     operation was successful.
    /// </summary>
    Task<bool> SendEmail(MimeMessage message);

    /// <summary>
    ///     Asynchronously retrieves a collection of unread email messages from the service.
    /// </summary>
    Task<List<EwsMail>> ReceiveEmail();

    /// <summary>
    ///     Asynchronously deletes an email from the inbox.
    ///     Works with any message id provided that Use `ReceiveEmail`
    /// </summary>
    Task<bool> DeleteEmail(string emailId);
}

/// <summary>
///     Represents an Email Connection using Exchange Web Services.
/// </summary>
public interface IEwsConnection
{
    /// <summary>
    ///     Asynchronously establishes a connection to the EWS service using the configured authentication method and returns a
    ///     value indicating whether the
    ///     connection was successful.
    /// </summary>
    Task<bool> Connect();

    /// <summary>
    ///     Asynchronously retrieves a list of unread email messages from the service.
    /// </summary>
    Task<List<EwsMail>> ReceiveEmail();

    /// <summary>
    ///     Asynchronously deletes an email and returns a Boolean value indicating whether the operation was successful.
    /// </summary>
    Task<bool> DeleteEmail(string emailId);

    /// <summary>
    /// Sends the given MIME message through the connected mailbox; the result reports success.
    /// </summary>
    Task<bool> SendEmail(MimeMessage message);

    /// <summary>
    /// Supplies the OAuth settings and mailbox to use; expected to be called before Connect.
    /// </summary>
    void SetOAuthSettings(EwsOAuthSettings settings, string postbox);

    /// <summary>
    /// Returns the mailbox address this connection acts for, or null when none is known.
    /// </summary>
    Task<string?> GetUserEmail();
}
