/*
 * Holds proxy address, port and credentials as strings, plus a license-management service address;
 * nothing here validates them.
 */
namespace MiviZo.SettingsProcessor.Dto;

public class LicensingDto
{
    public string ProxyAddress { get; set; }
    public string ProxyPort { get; set; }
    public string ProxyUsername { get; set; }
    public string ProxyPassword { get; set; }
    public string LicenseManagementServiceAddress { get; set; }
}
