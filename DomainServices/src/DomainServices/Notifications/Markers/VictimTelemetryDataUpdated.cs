/*
 * A telemetry update for a victim marker; MapMarkerType is fixed to Victim.
 */
using Common.Enums.EntityEnums;

namespace DomainServices.Notifications.Markers
{
    public class VictimTelemetryDataUpdated : TelemetryDataUpdated
    {
        public Guid VictimId { get; set; }
        public override MapMarkerTypeEnum MapMarkerType => MapMarkerTypeEnum.Victim;
    }
}
