using DomainServices.Contracts.Mission.Resources.Streams;

namespace DomainServices.Interfaces.Resources;

/// <summary>
/// Reads video stream data for resources; the Macs and Branemex methods are named as they stand.
/// </summary>
public interface IMissionResourceStreamService
{
    Task<ResourceStreamContract> Get(Guid missionResourceId);
    Task<List<MacsResourceContract>> GetMacsResourcesAsync(Guid missionId);
    /// <summary>
    /// Returns a named tuple, so callers can read BaseUrl and Source directly without a separate
    /// contract type.
    /// </summary>
    Task<(string BaseUrl, string Source)> GetMacsBranemexBaseUrlAndSourceAsync(Guid resourceId);
}
