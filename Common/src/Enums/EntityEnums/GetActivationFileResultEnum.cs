/*
 * Seven result values, each with a translation key built from the enum name and the member name.
 * Success is 1 and values 2 to 7 name the other outcomes; zero matches no member, so a default
 * value is neither Success nor any listed outcome.
 */
using Common.Attributes;

namespace Common.Enums.EntityEnums
{
    [GenerateClientEnum]
    public enum GetActivationFileResultEnum
    {
        [TranslationKey("GetActivationFileResultEnum_Success")]
        Success = 1,

        [TranslationKey("GetActivationFileResultEnum_LicenseNotFoundInDatabase")]
        LicenseNotFoundInDatabase = 2,

        [TranslationKey("GetActivationFileResultEnum_LicenseNotFound")]
        LicenseNotFound = 3,

        [TranslationKey("GetActivationFileResultEnum_LicenseTrialIsDisabled")]
        LicenseTrialIsDisabled = 4,

        [TranslationKey("GetActivationFileResultEnum_LicenseAlreadyActivated")]
        LicenseAlreadyActivated = 5,

        [TranslationKey("GetActivationFileResultEnum_LicenseModified")]
        LicenseModified = 6,

        [TranslationKey("GetActivationFileResultEnum_UnableToConnect")]
        UnableToConnect = 7,
    }
}
