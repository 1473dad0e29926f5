/*
 * Decides whether a parsed license may be used and returns the first failure as a result code. The
 * keyless Verify checks in a fixed order, each step returning early: missing license, certificate
 * loading, license validity, expiry, organization presence, minimum version and finally the
 * signature. The keyed overload runs that check first and adds a key check only when the result is
 * Ok and the key service asks for one. Exceptions from the certificate and signature steps are
 * logged and turned into codes instead of rethrown.
 */
using Common.Logging;
using Licensing.Enums;
using Licensing.Interfaces;
using System;
using System.Security.Cryptography.X509Certificates;
using System.Threading.Tasks;

namespace Licensing.Services
{
    public class LicenseVerificationService : ILicenseVerificationService
    {
        private readonly ISignableObjectVerificationService signableObjectVerificationService;
        private readonly IEmbeddedCertificateProviderService embeddedCertificateProvider;
        private readonly ILogger logger;
        private readonly ILicenseKeyVerificationService licenseKeyVerificationService;
        private readonly ILicenseExpirationDateVerificationService licenseExpirationDateVerificationService;

        public LicenseVerificationService(IEmbeddedCertificateProviderService embeddedCertificateProvider, ISignableObjectVerificationService signableObjectVerificationService,
            ILogger logger, ILicenseKeyVerificationService licenseKeyVerificationService,
            ILicenseExpirationDateVerificationService licenseExpirationDateVerificationService)
        {
            this.embeddedCertificateProvider = embeddedCertificateProvider;
            this.signableObjectVerificationService = signableObjectVerificationService;
            this.logger = logger;
            this.licenseKeyVerificationService = licenseKeyVerificationService;
            this.licenseExpirationDateVerificationService = licenseExpirationDateVerificationService;
        }

        /// <summary>
        /// A failed keyless result is returned unchanged, so InvalidKey is reported only for a
        /// license that passed every other check.
        /// </summary>
        public async Task<LicenseVerificationResultEnum> Verify(License license, string key)
        {
            LicenseVerificationResultEnum verificationWithouKey = await Verify(license);

            if (verificationWithouKey == LicenseVerificationResultEnum.Ok && licenseKeyVerificationService.IsVerificationNeeded(license))
            {
                return licenseKeyVerificationService.Verify(license, key) 
                    ? LicenseVerificationResultEnum.Ok : LicenseVerificationResultEnum.InvalidKey;
            }

            return verificationWithouKey;
        }

        public async Task<LicenseVerificationResultEnum> Verify(License license)
        {
            if (license == null)
            {
                return LicenseVerificationResultEnum.NoLicenseFile;
            }

            try
            {
                // Called only to prove the certificate loads; the returned value is discarded, and
                // any exception becomes NoCertificate.
                embeddedCertificateProvider.Get();
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                return LicenseVerificationResultEnum.NoCertificate;
            }

            if (!license.IsValid)
            {
                return LicenseVerificationResultEnum.LicenseXmlNotValid;
            }
            else if (license.ExpirationDate != null && !await licenseExpirationDateVerificationService.SafeVerify(license.ExpirationDate.Value))
            {
                return LicenseVerificationResultEnum.LicenseExpired;
            }

            // Order matters for versions between the two limits. For example, 1.5.0 passes the
            // 1.1.0 test and so must carry an organization. Without one it reports
            // LicenseXmlNotValid, and with one it then reports LicenseVersionOutdated.
            var licenseVersion = new Version(license.Version);

            if (licenseVersion >= new Version("1.1.0"))
            {
                if (!license.Organization.HasValue)
                {
                    return LicenseVerificationResultEnum.LicenseXmlNotValid;
                }
            }

            if (licenseVersion < new Version("1.6.0"))
            {
                return LicenseVerificationResultEnum.LicenseVersionOutdated;
            }

            try
            {
                // A false result and any exception, such as malformed Base64 in the signature,
                // both end as IncorrectLicenseFileSignature; only the exception is logged.
                if (signableObjectVerificationService.Verify(license))
                {
                    return LicenseVerificationResultEnum.Ok;
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                return LicenseVerificationResultEnum.IncorrectLicenseFileSignature;
            }

            return LicenseVerificationResultEnum.IncorrectLicenseFileSignature;
        }
    }
}
