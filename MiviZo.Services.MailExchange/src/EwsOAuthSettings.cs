using Newtonsoft.Json;

namespace MiviZo.Services.Mail.Exchange;

/// <summary>
///     OAuth settings of the Exchange (Microsoft 365) app registration used to reach a mailbox.
///     Stored as JSON in the e-mail configuration's ConfigurationProps.
/// </summary>
public class EwsOAuthSettings
{
    /// <summary>
    ///     Application (client) id of the app registration
    /// </summary>
    public string? AppId { get; set; }

    public string? ClientSecret { get; set; }

    /// <summary>
    ///     Directory (tenant) id the app is registered in
    /// </summary>
    public string? TenantId { get; set; }

    /// <summary>
    ///     Redirect URI the authorisation code was issued for
    /// </summary>
    public string? RedirectUri { get; set; }

    /// <summary>
    ///     Reads the settings from their stored JSON; null or empty text gives null.
    /// </summary>
    public static EwsOAuthSettings? FromJson(string? json)
    {
        return string.IsNullOrEmpty(json) ? null : JsonConvert.DeserializeObject<EwsOAuthSettings>(json);
    }

    public static string ToJson(EwsOAuthSettings settings)
    {
        return JsonConvert.SerializeObject(settings);
    }
}
