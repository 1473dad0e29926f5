using DomainModel.Entitites;

namespace DomainServices.Interfaces.Telemetry;

public interface IMissionResourceWithTelemetryQueryProvider : IEntityWithTelemetryQueryProvider<MissionResource>
{
}
