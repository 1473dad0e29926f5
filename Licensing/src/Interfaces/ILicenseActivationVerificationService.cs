/*
 * Contract that asynchronously checks a license and activation pair and yields a
 * LicenseActivationVerificationResult.
 */
namespace Licensing.Interfaces;

public interface ILicenseActivationVerificationService
{
    Task<LicenseActivationVerificationResult> Verify(License license, Activation activation);
}
