/*
 * Describes a sync proxy: address and port as strings, an authentication scheme that defaults to
 * None, a UseRabbitMqCredentials flag, and its own username and password.
 */
using MiviZo.SettingsProcessor.Enums;

namespace MiviZo.SettingsProcessor.Dto;

public class SyncProxyDto
{
    public string ProxyAddress { get; set; }
    public string ProxyPort { get; set; }
    public ProxyAuthSchemeEnum AuthScheme { get; set; } = ProxyAuthSchemeEnum.None;
    public bool UseRabbitMqCredentials { get; set; }
    public string ProxyUsername { get; set; }
    public string ProxyPassword { get; set; }
}
