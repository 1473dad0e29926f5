using DomainModel.Entitites;

namespace DomainServices.Interfaces.Telemetry;

public interface IVictimWithTelemetryQueryProvider : IEntityWithTelemetryQueryProvider<Victim>
{
}
