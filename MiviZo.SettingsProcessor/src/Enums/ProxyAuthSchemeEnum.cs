namespace MiviZo.SettingsProcessor.Enums;

/// <summary>
/// None is the default proxy scheme in SyncProxyDto.
/// </summary>
public enum ProxyAuthSchemeEnum
{
    /// <summary>
    ///     No authentication to the proxy server.
    /// </summary>
    None,

    /// <summary>
    ///     Sets Windows credentials to the current user's credentials, enabling NTLM and Kerberos-based
    ///     authentication.
    /// </summary>
    DefaultCredentials,

    /// <summary>
    ///     Specifies NTLM authentication. (Windows-based systems only.)
    /// </summary>
    Ntlm,

    /// <summary>
    ///     Specifies basic authentication.
    /// </summary>
    Basic
}
