/*
 * Groups the inputs for a license activation: IP, license hash, database name, address text and
 * application version.
 */
namespace Licensing;

public class DataForLicenseActivation
{
    public string Ip { get; set; }

    public string LicenseHash { get; set; }

    public string DatabaseName { get; set; }

    public string DatabaseMasAddresses { get; set; }

    public string ApplicationVersion { get; set; }
}
