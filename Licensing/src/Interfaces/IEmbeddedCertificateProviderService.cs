/*
 * Contract that supplies an X509Certificate2 through a parameterless Get.
 */
using System.Security.Cryptography.X509Certificates;

namespace Licensing.Interfaces;

public interface IEmbeddedCertificateProviderService
{
    X509Certificate2 Get();
}
