using Common.Enums.EntityEnums;
using DomainModel.Entitites;
using DomainModel.Enums;
using DomainServices.Contracts.Administration.VictimHints;
using DomainServices.Interfaces.Synchronization.Creators;
using Framework.DataAccess.DataContext.Repositories;

namespace DomainServices.Services.Synchronization.Creators;

/// <summary>
/// Tvorba notifikací pro synchronizaci hintů zjištění o pacientovi.
/// </summary>
internal class VictimObservationHintSynchronizationEventCreator(
    IRepository<VictimObservationHint> repository) : AdministrativeEntityGenericSynchronizationEventCreator<VictimObservationHint, VictimObservationHintFormInputContract>(repository, SynchronizationCreatorOrderEnum.Administration_VictimObservationHint, SynchronizationEventCategory.VictimObservationHint, SynchronizationEventType.VictimObservationHint_Edit), IVictimObservationHintSynchronizationEventCreator
{
}
