using Common.Enums.EntityEnums;
using DomainModel.Entitites;
using DomainModel.Enums;
using DomainServices.Contracts.Victims;
using DomainServices.Interfaces.Synchronization.Creators;
using Framework.DataAccess.DataContext.Repositories;

namespace DomainServices.Services.Synchronization.Creators;

/// <summary>
/// Tvorba notifikací pro telemetrii victim
/// </summary>
internal class VictimTelemetryDataSynchronizationEventCreator(
    IRepository<VictimTelemetryData> repository) : AdministrativeEntityGenericSynchronizationEventCreator<VictimTelemetryData, VictimTelemetryDataContract>(repository, SynchronizationCreatorOrderEnum.Administration_VictimTelemetryData, SynchronizationEventCategory.VictimTelemetryData, SynchronizationEventType.VictimTelemetryData_Edit), IVictimTelemetryDataSynchronizationEventCreator
{

}
