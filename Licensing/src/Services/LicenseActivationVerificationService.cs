/*
 * Combines the license and activation checks into one LicenseActivationVerificationResult. The
 * license check is awaited first, then the activation is checked synchronously against the same
 * license object, and both results are returned together.
 */
using System.Threading.Tasks;
using Licensing.Interfaces;

namespace Licensing.Services
{
    public class LicenseActivationVerificationService : ILicenseActivationVerificationService
    {
        private readonly ILicenseVerificationService licenseVerificationService;
        private readonly IActivationVerificationService activationVerificationService;

        public LicenseActivationVerificationService(
            ILicenseVerificationService licenseVerificationService,
            IActivationVerificationService activationVerificationService)
        {
            this.licenseVerificationService = licenseVerificationService;
            this.activationVerificationService = activationVerificationService;
        }

        public async Task<LicenseActivationVerificationResult> Verify(License license, Activation activation)
        {
            var licenseVerificationResult = await licenseVerificationService.Verify(license);

            // Runs even when the license check failed, so a caller always receives both outcomes
            // rather than only the first failure.
            var activationVerificationResult = activationVerificationService.Verify(activation, license);

            return new LicenseActivationVerificationResult(licenseVerificationResult, activationVerificationResult);
        }
    }
}
