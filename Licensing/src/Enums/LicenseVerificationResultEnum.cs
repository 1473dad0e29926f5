/*
 * Enumerates the results of verifying a license file, and tags each member with a translation key
 * for its message. Ok is 1 and failures run from 2 to 8, so the default value 0 matches no member.
 */
using Common.Attributes;

namespace Licensing.Enums;

[GenerateClientEnum]
public enum LicenseVerificationResultEnum
{
    [TranslationKey("LicenseVerificationResultEnum_Ok")]
    Ok = 1,

    [TranslationKey("LicenseVerificationResultEnum_NoLicenseFile")]
    NoLicenseFile = 2,

    [TranslationKey("LicenseVerificationResultEnum_NoCertificate")]
    NoCertificate = 3,

    [TranslationKey("LicenseVerificationResultEnum_IncorrectLicenseFileSignature")]
    IncorrectLicenseFileSignature = 4,

    [TranslationKey("LicenseVerificationResultEnum_LicenseXmlNotValid")]
    LicenseXmlNotValid = 5,

    [TranslationKey("LicenseVerificationResultEnum_LicenseExpired")]
    LicenseExpired = 6,

    [TranslationKey("LicenseVerificationResultEnum_InvalidKey")]
    InvalidKey = 7,

    [TranslationKey("LicenseVerificationResultEnum_LicenseVersionOutdated")]
    LicenseVersionOutdated = 8,
}
