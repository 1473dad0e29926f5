/*
 * Enumerates the results of verifying an activation against a license, and tags each member with a
 * translation key for its message. Ok is 1 and each failure has its own value from 2 to 10, so the
 * default value 0 matches no member.
 */
using Common.Attributes;

namespace Licensing.Enums;

[GenerateClientEnum]
public enum ActivationVerificationResultEnum
{
    [TranslationKey("ActivationVerificationResultEnum_Ok")]
    Ok = 1,

    [TranslationKey("ActivationVerificationResultEnum_NoActivationFile")]
    NoActivationFile = 2,

    [TranslationKey("ActivationVerificationResultEnum_NoCertificate")]
    NoCertificate = 3,

    [TranslationKey("ActivationVerificationResultEnum_IncorrectActivationFileSignature")]
    IncorrectActivationFileSignature = 4,

    [TranslationKey("ActivationVerificationResultEnum_ActivationXmlNotValid")]
    ActivationXmlNotValid = 5,

    [TranslationKey("ActivationVerificationResultEnum_ActivationNotMatchLicenseFile")]
    ActivationNotMatchLicenseFile = 6,

    [TranslationKey("ActivationVerificationResultEnum_DatabaseNameNotMatch")]
    DatabaseNameNotMatch = 7,

    [TranslationKey("ActivationVerificationResultEnum_MacAdressNotMatch")]
    MacAdressNotMatch = 8,

    /// <summary>
    /// The translation key ends in NoLicense rather than matching the member name NoLicenseFile.
    /// </summary>
    [TranslationKey("ActivationVerificationResultEnum_NoLicense")]
    NoLicenseFile = 9,

    [TranslationKey("ActivationVerificationResultEnum_ActivationIsAlreadyInUse")]
    ActivationIsAlreadyInUse = 10,
}
