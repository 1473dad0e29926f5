using DomainServices.Contracts.Licensing;
using Licensing;

namespace DomainServices.Interfaces.Security.Licenses;

/// <summary>
/// Supplies licences and activation, caching custom licences per user.
/// </summary>
public interface ILicenseManager
{
    void Refresh();

    /// <summary>
    /// Returns false if there was no cached licence to remove.
    /// </summary>
    bool TryRemoveCachedCustomLicense(Guid userId);

    Task<License> GetLicense(string initials);

    Task<License> GetLicenseForUnknownUser();

    /// <summary>
    /// Without a user id the licence is looked up without a specific user.
    /// </summary>
    Task<License> GetLicense(Guid? userId = default);

    Task<Activation> GetActivation();

    /// <summary>
    /// Set forceNewVerification to run a new check.
    /// </summary>
    Task<LicenseActivationVerificationResult> GetLicenseActivationVerificationResult(bool forceNewVerification = false, Guid? userId = default);

    Task<LicenseGeneralInformationContract> GetLicenseGeneralInformation();
}
