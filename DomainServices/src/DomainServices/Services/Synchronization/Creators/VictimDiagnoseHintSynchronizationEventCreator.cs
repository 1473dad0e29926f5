using Common.Enums.EntityEnums;
using DomainModel.Entitites;
using DomainModel.Enums;
using DomainServices.Contracts.Administration.VictimHints;
using DomainServices.Interfaces.Synchronization.Creators;
using Framework.DataAccess.DataContext.Repositories;

namespace DomainServices.Services.Synchronization.Creators;

/// <summary>
/// Tvorba notifikací pro synchronizaci hintů diagnóz.
/// </summary>
internal class VictimDiagnoseHintSynchronizationEventCreator(
    IRepository<VictimDiagnoseHint> repository) : AdministrativeEntityGenericSynchronizationEventCreator<VictimDiagnoseHint, VictimDiagnoseHintFormInputContract>(repository, SynchronizationCreatorOrderEnum.Administration_VictimDiagnoseHint, SynchronizationEventCategory.VictimDiagnoseHint, SynchronizationEventType.VictimDiagnoseHint_Edit), IVictimDiagnoseHintSynchronizationEventCreator
{
}
