/*
 * Flattens a license, an activation and their verification result into one read-only object; every
 * setter is private, so all values are set in the constructor. Enum values from the license become
 * names through EnumHelper.GetEnumName. Verification results become translation keys through
 * EnumHelper.GetTranslationKey. Either license or activation may be null: the null-conditional
 * reads then leave their fields null, and HasLicense or HasActivation reports false.
 */
using Common;
using Licensing;

namespace DomainServices.Contracts.Administration.Licenses;

public class LicenseActivationContract
{
    public DateTime? ExpirationDate { get; private set; }
    public string? Type { get; private set; }
    public string? Organization { get; private set; }
    public string Version { get; private set; }
    public int? ScenarioCul { get; private set; }
    public int? GeomapCul { get; private set; }
    public int? ObjectManagementCul { get; private set; }
    public string GeomapsLevel { get; private set; }
    public string ScenarioLevel { get; private set; }
    public string ObjectManagementLevel { get; private set; }
    public string ClientName { get; private set; }
    public string Description { get; private set; }
    public string DatabaseName { get; private set; }
    public string LicenseVerificationResult { get; private set; }
    public string ActivationVerificationResult { get; private set; }
    public bool IsLicenseValid { get; private set; }
    public bool IsActivationValid { get; private set; }
    public bool HasLicense { get; private set; }
    public bool HasActivation { get; private set; }
    public string GetDataForLicenseActivationFileName { get; private set; }
    /// <summary>
    /// The verification result is dereferenced with no null check, so it must not be null or
    /// construction throws NullReferenceException. The file name is copied through unchanged.
    /// </summary>
    public LicenseActivationContract(License? license, Activation? activation, LicenseActivationVerificationResult licenseActivationVerificationResult, string getDataForLicenseActivationFileName)
    {
        ExpirationDate = license?.ExpirationDate;
        Type = EnumHelper.GetEnumName(license?.Type);
        Organization = EnumHelper.GetEnumName(license?.Organization);
        Version = license?.Version;
        ScenarioCul = license?.ScenarioCul;
        GeomapCul = license?.GeomapCul;
        ObjectManagementCul = license?.ObjectManagementCul;
        GeomapsLevel = EnumHelper.GetEnumName(license?.GeomapsLevel);
        ScenarioLevel = EnumHelper.GetEnumName(license?.ScenarioLevel);
        ObjectManagementLevel = EnumHelper.GetEnumName(license?.ObjectManagementLevel);
        ClientName = license?.ClientName;
        Description = license?.Description;
        DatabaseName = activation?.DatabaseName;
        LicenseVerificationResult = EnumHelper.GetTranslationKey(licenseActivationVerificationResult.LicenseVerificationResult);
        ActivationVerificationResult = EnumHelper.GetTranslationKey(licenseActivationVerificationResult.ActivationVerificationResult);
        IsLicenseValid = licenseActivationVerificationResult.IsLicenseValid;
        IsActivationValid = licenseActivationVerificationResult.IsActivationValid;
        // Presence comes from the arguments alone and does not depend on IsLicenseValid or
        // IsActivationValid.
        HasLicense = license != null;
        HasActivation = activation != null;
        GetDataForLicenseActivationFileName = getDataForLicenseActivationFileName;
    }
}
