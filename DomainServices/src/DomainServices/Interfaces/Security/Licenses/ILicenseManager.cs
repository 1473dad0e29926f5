using DomainModel.Entitites;
using DomainServices.Contracts.Licensing;
using DomainServices.Contracts.Mission.Resources;
using DomainServices.Contracts.Security.Licenses;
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

    /// <summary>
    /// Checks the licence features for adding the resources (Resources; ResourcesGroups for groups with members).
    /// </summary>
    Task<LicenseLimitCheckResultContract> CheckLicenseLimitForAddMissionResourceResult(Guid missionId, AddResourcesContract addResourcesContract);

    Task<LicenseLimitCheckResultContract> CheckLicenseLimitForAddMissionResourceResult(Guid missionId, AddResourceInputContract addResourceInputContract);

    /// <summary>
    /// Same check for an edit; when not allowed, Item2 is the edit result to return.
    /// </summary>
    Task<(bool, EditResourceResultContract)> CheckLicenseLimitForAddMissionResource(MissionResource missionResource, EditResourceInputContract editResourceInputContract);
}
