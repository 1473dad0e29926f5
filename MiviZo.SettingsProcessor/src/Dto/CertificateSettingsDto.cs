/*
 * Groups certificate settings: a certificate type, a store name and StoreLocation, a thumbnail
 * string, a file path, and a password with its salt. No value is defaulted or validated here, so
 * every property keeps its type's default until settings are loaded.
 */
using System.Security.Cryptography.X509Certificates;

using Common.Enums;

namespace MiviZo.SettingsProcessor.Dto;

public class CertificateSettingsDto
{
    public CertificateTypeEnum CertificateType { get; set; }
    public string CertificateStore { get; set; }
    public StoreLocation CertificateLocation { get; set; }
    public string CertificateThumbnail { get; set; }
    public string CertificatePath { get; set; }
    public string CertificatePassword { get; set; }
    public string CertificatePasswordSalt { get; set; }
}
