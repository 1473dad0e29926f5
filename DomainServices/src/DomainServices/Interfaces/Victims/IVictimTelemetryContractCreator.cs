using DomainServices.Contracts.MapObjects.Victims;

namespace DomainServices.Interfaces.Victims;

public interface IVictimTelemetryContractCreator
{
    /// <summary>
    /// Creates a victim telemetry contract.
    /// </summary>
    /// <param name="telemetryId">Id of the telemetry.</param>
    /// <param name="telemetryDataJson">Json of the telemetry data.</param>
    /// <returns>Victim telemetry contract.</returns>
    VictimTelemetryContract Create(string telemetryId, string telemetryDataJson);
}
