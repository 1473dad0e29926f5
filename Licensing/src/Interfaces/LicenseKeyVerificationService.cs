/*
 * Checks a license key by running the license's AdditionalData and the key through DecryptRijndael
 * and comparing the result to Timestamp. It also decides from the license version whether that
 * check is needed.
 */
using Common.Encryption;
using Common.Logging;

namespace Licensing.Interfaces;

public class LicenseKeyVerificationService(ILogger logger) : ILicenseKeyVerificationService
{
    private readonly ILogger logger = logger;

    public bool Verify(
        License license,
        string key)
    {
        if (string.IsNullOrEmpty(license.Timestamp)
            || string.IsNullOrEmpty(license.AdditionalData))
        {
            return false;
        }

        // Any exception from decryption is logged and reported as false, so it never leaves Verify
        // as an exception.
        try
        {
            var decrypted = RijndaelManagedEncryption.DecryptRijndael(license.AdditionalData, key);
            return decrypted == license.Timestamp;
        }
        catch (Exception ex)
        {
            logger.Error(ex);
            return false;
        }
    }

    public bool IsVerificationNeeded(
        License license)
    {
        //in case of a service pack and old codes
        if (string.IsNullOrEmpty(license.Version))
        {
            return false;
        }

        // Only versions above 1.0.0 need the check: 1.0.1 gives true, 1.0.0 gives false, and 1.0
        // gives false because its missing build part compares lower. An unparseable string makes
        // the Version constructor throw.
        var noVerificationVersion = new Version("1.0.0");
        var licenseVersion = new Version(license.Version);
        if (licenseVersion > noVerificationVersion)
        {
            return true;
        }

        return false;
    }
}
