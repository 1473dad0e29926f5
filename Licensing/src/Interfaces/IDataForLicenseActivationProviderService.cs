/*
 * Serves activation data for a license hash as an object, an encrypted string or bytes, plus a
 * file name for a license.
 */
namespace Licensing.Interfaces;

public interface IDataForLicenseActivationProviderService
{
    DataForLicenseActivation Get(string licenseHash);
    string GetAsEncryptedString(string licenseHash);
    byte[] GetAsBytes(string licenseHash);
    string GetFileName(License license);
}
