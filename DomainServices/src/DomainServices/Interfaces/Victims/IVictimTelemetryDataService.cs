/*
 * Victim telemetry data management combining synchronized administrative access with add and edit
 * over one contract type, plus a nullable lookup by telemetry id.
 */
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Victims;
using DomainServices.Interfaces.Administration.Common;
using DomainServices.Interfaces.Synchronization.Administration;

namespace DomainServices.Interfaces.Victims;

public interface IVictimTelemetryDataService
    : ISynchronizedAdministrativeEntityService<VictimTelemetryDataContract, VictimTelemetryDataContract, ListIdsContract>,
        IAddableEntityService<VictimTelemetryDataContract>,
        IEditableEntityService<VictimTelemetryDataContract>
{
    Task<VictimTelemetryDataContract?> GetVictimTelemetryData(string telemetryId);
}
