/*
 * Combines a license check outcome and an activation check outcome into one result. The
 * constructor derives the validity and expiry flags once, and VerificationError exposes the
 * translation key of the first failing check.
 */
using Licensing.Enums;
using Common;

namespace Licensing;

public class LicenseActivationVerificationResult
{
    public LicenseVerificationResultEnum LicenseVerificationResult { get; private set; }
    public ActivationVerificationResultEnum ActivationVerificationResult { get; private set; }

    public bool IsLicenseValid { get; private set; }
    public bool IsActivationValid { get; private set; }
    public bool IsValid => IsLicenseValid && IsActivationValid;

    public bool HasLicenseExpired { get; private set; }

    public string VerificationError
    {
        get
        {
            var l = EnumHelper.GetTranslationKey(LicenseVerificationResult);
            var a = EnumHelper.GetTranslationKey(ActivationVerificationResult);
            // The license key comes first, so when both checks fail only the license key is
            // returned. When both pass, or the failing key is empty, the result is null.
            var result = new[] { IsLicenseValid ? string.Empty : l, IsActivationValid ? string.Empty : a }
                .Where(x => !string.IsNullOrEmpty(x)).FirstOrDefault();

            return result;
        }
    }

    public LicenseActivationVerificationResult(LicenseVerificationResultEnum licenseVerificationResult,
        ActivationVerificationResultEnum activationVerificationResult)
    {
        LicenseVerificationResult = licenseVerificationResult;
        ActivationVerificationResult = activationVerificationResult;
        IsLicenseValid = licenseVerificationResult == LicenseVerificationResultEnum.Ok;
        IsActivationValid = activationVerificationResult == ActivationVerificationResultEnum.Ok;

        // Only the LicenseExpired outcome sets this flag. Any other license failure leaves it
        // false even though IsLicenseValid is false.
        HasLicenseExpired = licenseVerificationResult == LicenseVerificationResultEnum.LicenseExpired;
    }
}
