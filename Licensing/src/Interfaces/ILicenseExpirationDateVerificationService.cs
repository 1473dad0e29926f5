/*
 * Contract for checking a license expiration date, synchronously through Verify or asynchronously
 * through SafeVerify.
 */
namespace Licensing.Interfaces;

public interface ILicenseExpirationDateVerificationService
{
    bool Verify(DateTime licenseExpirationDate);
    Task<bool> SafeVerify(DateTime licenseExpirationDate);
}
