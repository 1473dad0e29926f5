/*
 * Accepts a signable object only when its Base64 signature is a valid RSA signature, made with the
 * embedded certificate's key, over the bytes the provider returns for it. The check uses SHA-1
 * with PKCS#1 v1.5 padding.
 */
using Licensing.Interfaces;
using System;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;

namespace Licensing.Services
{
    public class SignableObjectVerificationService : ISignableObjectVerificationService
    {
        public SignableObjectVerificationService(IEmbeddedCertificateProviderService embeddedCertificateProvider,
            ISignableObjectAsByteArrayProviderService signableObjectAsByteArrayProviderService)
        {
            this.embeddedCertificateProvider = embeddedCertificateProvider;
            this.signableObjectAsByteArrayProviderService = signableObjectAsByteArrayProviderService;
        }

        private readonly IEmbeddedCertificateProviderService embeddedCertificateProvider;
        private readonly ISignableObjectAsByteArrayProviderService signableObjectAsByteArrayProviderService;

        public bool Verify(ISignableObject signableObject)
        {
            byte[] informationBytes = this.signableObjectAsByteArrayProviderService.Get(signableObject);
            // A malformed Base64 string throws a FormatException and a null Signature throws as
            // well; neither is caught here, so the caller maps them.
            byte[] signatureBytes = Convert.FromBase64String(signableObject.Signature);
            X509Certificate2 certificate = this.embeddedCertificateProvider.Get();

            RSA publicKey = certificate.GetRSAPublicKey();
            bool isVerified = publicKey.VerifyData(informationBytes, signatureBytes, HashAlgorithmName.SHA1, RSASignaturePadding.Pkcs1);
            // GetRSAPublicKey creates a new RSA object on each call, so this method releases it
            // after VerifyData.
            publicKey.Dispose();

            return isVerified;
        }
    }
}
