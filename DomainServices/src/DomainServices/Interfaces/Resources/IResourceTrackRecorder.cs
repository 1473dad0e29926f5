/*
 * Declares recording one timestamped position of a resource in a mission, together with its site
 * and data source.
 */
using Common.Enums;
using Common.Enums.EntityEnums;

namespace DomainServices.Interfaces.Resources;

public interface IResourceTrackRecorder
{
    Task RecordAsync(Guid siteId, Guid resourceId, Guid missionResourceId, Guid missionId, double latitude, double longitude, DateTime timestampUtc, ResourceDataSourceEnum source);
}
