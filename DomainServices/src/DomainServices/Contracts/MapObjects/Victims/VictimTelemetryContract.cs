/*
 * Victim-specific name for TelemetryContract that adds no members of its own.
 */
using DomainServices.Contracts.Common;

namespace DomainServices.Contracts.MapObjects.Victims;

public class VictimTelemetryContract : TelemetryContract
{
}
