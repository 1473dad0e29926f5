using DomainModel.Entitites;
using DomainServices.Contracts.Administration.CommunicationDevices;
using DomainServices.Contracts.Administration.Resources;
using DomainServices.Contracts.Administration.Resources.TelemetryIdUniqueness;
using DomainServices.Contracts.Administration.VideoStreamUrls;
using DomainServices.Contracts.Common;

namespace DomainServices.Interfaces.Administration.Resources;

/// <summary>
/// Service that provides various information needed when adding and updating resource.
/// </summary>
public interface IResourceAuxiliaryDataService
{
    /// <summary>
    /// Get symbols for resources.
    /// </summary>
    Task<List<SymbolContract>> GetSymbols();

    /// <summary>
    /// Get available resources types.
    /// </summary>
    Task<List<ResourceTypeContract>> GetResourcesTypes();

    /// <summary>
    /// Gets department's all stations or one station assigned to department when entityDepartmentId has value.
    /// </summary>
    /// <param name="entityDepartmentId">Filters only resources with given DepartmentId.</param>
    Task<List<DepartmentStation>> GetDepartmentStations(Guid? entityDepartmentId = null);

    /// <summary>
    /// Gets all stations.
    /// </summary>
    Task<List<AbbreviatedNamedItemContract>> GetStations();

    /// <summary>
    /// Gets all communication devices.
    /// </summary>
    Task<List<CommunicationDeviceContract>> GetCommunicationDevices();

    /// <summary>
    /// Gets all districts.
    /// </summary>
    Task<List<BaseEntityContract>> GetDistricts();

    /// <summary>
    /// Determines if given TelemetryId is already used by not deleted resource.
    /// </summary>
    /// <remarks>
    /// Matching is determined by remembering additional prefixes and suffixes that are used together with the TelemetryId. <br/>
    /// However for backward compatibility if the TelemetryId don't contain any additional or the prefixes/suffixes set doesn't contains any prefixes/suffixes
    /// the validation is done on exactly same TelemetryId and not by simple substring matching (eg. ID "1_2_3" is not equal to "2").
    /// </remarks>
    /// <param name="telemetryId">TelemetryId to match with existing resources.</param>
    /// <param name="excludeResourceId">Resource id that should be excluded from the search. (used to when editing a resource)</param>
    Task<IsTelemetryIdAlreadyUsedResultContract> IsTelemetryIdAlreadyUsed(string telemetryId, Guid? excludeResourceId);

    /// <summary>
    /// Gets all available video stream urls.
    /// </summary>
    Task<List<VideoStreamUrlContract>> GetVideoStreamUrls();
}
