/*
 * Carries telemetry as a list of name, type and value rows.
 */
using System.Collections.Generic;

namespace DomainServices.Contracts.MapObjects.Telemetry;

public class GetTelemetryContract
{
    public List<GetTelemetryRowContract> TelemetryData { get; set; }
}
