using Common.Enums;

namespace DomainServices.Interfaces.Resources;

/// <summary>
/// Reports whether resource tracking is available.
/// </summary>
public interface IResourceTrackingAvailabilityService
{
    Task<ResourceTrackingAvailabilityEnum> GetAsync();
}
