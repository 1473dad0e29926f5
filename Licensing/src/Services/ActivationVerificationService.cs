/*
 * Checks a parsed activation against its license and the running machine, returning the first
 * failing reason as an ActivationVerificationResultEnum, or Ok. The checks run in a fixed order:
 * both inputs present, the embedded certificate loads, the activation's own IsInvalid flag,
 * license hash match, database name, MAC addresses, signature, and finally the shared activation
 * mutex state. Exceptions from the certificate load and the signature check are logged and turned
 * into result values instead of propagating to the caller.
 */
using System;
using Common;
using Licensing.Enums;
using Common.Extensions;
using Licensing.Interfaces;
using Common.Logging;
using Common.Interfaces;

namespace Licensing.Services
{
    public class ActivationVerificationService : IActivationVerificationService
    {
        private readonly IActivationMutexStateProvider activationMutexStateProvider;
        private readonly ISignableObjectVerificationService signableObjectVerificationService;
        private readonly IEmbeddedCertificateProviderService embeddedCertificateProvider;
        private readonly ILogger logger;
        private readonly IMacAddressVerificationService macAddressVerificationService;
        private readonly ICurrentDatabaseNameProviderService currentDatabaseNameProviderService;
        private readonly IMacAddressProviderService macAddressProviderService;

        public ActivationVerificationService(
            IActivationMutexStateProvider activationMutexStateProvider,
            IEmbeddedCertificateProviderService embeddedCertificateProvider,
            ISignableObjectVerificationService signableObjectVerificationService,
            IMacAddressVerificationService macAddressVerificationService,
            ICurrentDatabaseNameProviderService currentDatabaseNameProviderService,
            IMacAddressProviderService macAddressProviderService,
            ILogger logger)
        {
            this.activationMutexStateProvider = activationMutexStateProvider;
            this.embeddedCertificateProvider = embeddedCertificateProvider;
            this.signableObjectVerificationService = signableObjectVerificationService;
            this.macAddressVerificationService = macAddressVerificationService;
            this.currentDatabaseNameProviderService = currentDatabaseNameProviderService;
            this.macAddressProviderService = macAddressProviderService;
            this.logger = logger;
        }

        public ActivationVerificationResultEnum Verify(Activation activation, License license)
        {
            if (activation == null)
                return ActivationVerificationResultEnum.NoActivationFile;

            if (license == null)
                return ActivationVerificationResultEnum.NoLicenseFile;

            try
            {
                // Any exception while loading the embedded certificate, such as a missing
                // resource, is logged and reported as NoCertificate.
                var publicKey = embeddedCertificateProvider.Get();
            }
            catch (Exception ex)
            {
                logger.Error(ex);

                return ActivationVerificationResultEnum.NoCertificate;
            }

            if (activation.IsInvalid)
                return ActivationVerificationResultEnum.ActivationXmlNotValid;


            if (license.Hash != activation.LicenseHash)
                return ActivationVerificationResultEnum.ActivationNotMatchLicenseFile;

            // A mismatch between the activation's database name and the name reported for the
            // current database ends verification before the MAC and signature checks run.
            if (!activation.DatabaseName.EqualsWhenLoweredAndTrimmed(currentDatabaseNameProviderService.Get()))
                return ActivationVerificationResultEnum.DatabaseNameNotMatch;


            // The MAC list stored in the activation is compared with the addresses reported by the
            // MAC provider; the matching rule itself belongs to IMacAddressVerificationService.
            if (!macAddressVerificationService.Verify(activation.MacAddresses, macAddressProviderService.Get()))
                return ActivationVerificationResultEnum.MacAdressNotMatch;

            try
            {
                // A false result and an exception from the signature verifier both map to
                // IncorrectActivationFileSignature; exceptions are logged first.
                if (!signableObjectVerificationService.Verify(activation))
                    return ActivationVerificationResultEnum.IncorrectActivationFileSignature;
            }
            catch (Exception ex)
            {
                logger.Error(ex);

                return ActivationVerificationResultEnum.IncorrectActivationFileSignature;
            }

            // A null state from the mutex provider counts as no conflict; only an explicit false
            // reports ActivationIsAlreadyInUse.
            if (activationMutexStateProvider.IsValid().HasValue && !activationMutexStateProvider.IsValid().Value)
                return ActivationVerificationResultEnum.ActivationIsAlreadyInUse;

            return ActivationVerificationResultEnum.Ok;
        }
    }
}
