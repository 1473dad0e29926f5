/*
 * Declares building a telemetry contract from an id and a JSON payload. An overload also takes an
 * alarm flag and nullable roll, pitch and yaw.
 */
using DomainServices.Contracts.MapObjects.Resources;

namespace DomainServices.Interfaces.Resources;

public interface IResourceTelemetryContractCreator
{
    ResourceTelemetryContract Create(string telemetryId, string telemetryDataJson);
    ResourceTelemetryContract Create(string telemetryId, bool hasAlarmState, double? roll, double? pitch, double? yaw, string telemetryDataJson);
}
