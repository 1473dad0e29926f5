using Common.Enums.EntityEnums;
using DomainModel.Entitites;
using DomainModel.Enums;
using DomainServices.Contracts;
using DomainServices.Contracts.Administration.VictimTriageLocations;
using DomainServices.Contracts.Victims;
using DomainServices.Interfaces.Synchronization.Creators;
using Framework.DataAccess.DataContext.Repositories;

namespace DomainServices.Services.Synchronization.Creators;

/// <summary>
/// Tvorba notifikací pro triážní místa pacientů.
/// </summary>
internal class VictimTriageLocationSynchronizationEventCreator(
    IRepository<VictimTriageLocation> repository) : AdministrativeEntityGenericSynchronizationEventCreator<VictimTriageLocation, VictimTriageLocationFormInputContract>(repository, SynchronizationCreatorOrderEnum.Administration_VictimTriageLocation, SynchronizationEventCategory.VictimTriageLocation, SynchronizationEventType.VictimTriageLocation_Edit), IVictimTriageLocationSynchronizationEventCreator
{
}
