using Common.Enums.EntityEnums;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.ObjectManagement;
using DomainServices.Contracts.Security.Licenses;
using Licensing;

namespace DomainServices.Interfaces.Security.Licenses;

/// <summary>
/// Checks concurrent-user licence limits for scenarios, geomaps and object management.
/// </summary>
public interface ILicenseCulVerificationService // Concurrent user license verification service
{
    /// <summary>
    /// Tells whether this user type's scenario licence seats on the site are all in use.
    /// </summary>
    Task<bool> IsLicenseScenarioCulEntirelyUsed(
        TypeOfUserEnum typeOfUser,
        License userLicense,
        Guid siteId,
        Guid userId);

    /// <summary>
    /// Checks if there is an available license for the new geomap in the current site.
    /// </summary>
    /// <exception cref="LicenseNotEnoughCulManagementQuotaException">
    /// Thrown when the current user has not enough concurrent users' license quota.
    /// </exception>
    Task ValidateLicenseGeomapCul(Guid mapId, bool? excludeThisMapFromCheck = false);

    /// <summary>
    /// Tells whether the current user can take over the map under licence limits.
    /// </summary>
    Task<TranslatedOperationResultContract> CanTakeOverMap(Guid mapId);

    Task<ObjectManagementCulVerificationResultContract> IsLicenseObjectManagementCulEntirelyUsed();

    /// <summary>
    /// Returns a list of users that have a geomap (non-NGA) assigned to them on the current site.
    /// </summary>
    Task<List<GeomapCulUserContract>> GetGeomapCulUsers();
}
