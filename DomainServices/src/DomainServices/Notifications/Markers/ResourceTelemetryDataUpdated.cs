/*
 * A telemetry update for a resource marker; MapMarkerType is fixed to Resource.
 */
using Common.Enums.EntityEnums;

namespace DomainServices.Notifications.Markers
{
    public class ResourceTelemetryDataUpdated : TelemetryDataUpdated
    {
        public Guid ResourceId { get; set; }
        public override MapMarkerTypeEnum MapMarkerType => MapMarkerTypeEnum.Resource;
    }
}
