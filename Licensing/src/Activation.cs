/*
 * Carries an activation that binds a license hash to a database name and its MAC addresses, plus
 * information text and a signature.
 */
using Licensing.Interfaces;

namespace Licensing;

public class Activation : ISignableObject
{
    public string DatabaseName { get; set; }

    public string[] MacAddresses { get; set; }

    public string LicenseHash { get; set; }

    public string Information { get; set; }

    public string Signature { get; set; }

    /// <summary>
    /// True when any string is null or empty, or when no MAC address is listed.
    /// </summary>
    public bool IsInvalid => string.IsNullOrEmpty(DatabaseName) || MacAddresses == null || MacAddresses.Length == 0 ||
                             string.IsNullOrEmpty(LicenseHash) ||
                             string.IsNullOrEmpty(Signature) || string.IsNullOrEmpty(Information);
}
