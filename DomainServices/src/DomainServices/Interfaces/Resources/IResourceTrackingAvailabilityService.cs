/*
 * Declares a parameterless async lookup of the resource tracking availability enum.
 */
using Common.Enums;
using Common.Enums.EntityEnums;

namespace DomainServices.Interfaces.Resources;

public interface IResourceTrackingAvailabilityService
{
    Task<ResourceTrackingAvailabilityEnum> GetAsync();
}
