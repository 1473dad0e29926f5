/*
 * GPS position update: coordinates plus optional monitoring, telemetry or resource identifiers, an
 * optional timestamp and an optional map-visibility flag.
 */
namespace Contracts.Mission.Resources;

public class ChangeGPSPositionContract
{
    public int? MonitoringId { get; set; }
    public string TelemetryId { get; set; }
    public Guid? ResourceId { get; set; }
    public double Latitude { get; set; }
    public double Longitude { get; set; }
    public DateTime? DateModified { get; set; }
    public bool? ShowMissionResourceOnMap { get; set; }
}
