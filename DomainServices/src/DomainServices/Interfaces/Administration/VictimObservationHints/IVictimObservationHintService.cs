/*
 * Composes the victim observation hint service from the same shared contracts as the diagnose hint
 * service, typed on VictimObservationHintFormInputContract and ListIdsContract. GetAll returns
 * synchronously the same GetVictimHintContract type that the diagnose hint service returns.
 */
using DomainServices.Contracts.Administration.VictimHints;
using DomainServices.Contracts.Common;
using DomainServices.Interfaces.Administration.Common;
using DomainServices.Interfaces.Synchronization.Administration;

namespace DomainServices.Interfaces.Administration.VictimObservationHints;

public interface IVictimObservationHintService: ISynchronizedAdministrativeEntityService<VictimObservationHintFormInputContract, VictimObservationHintFormInputContract, ListIdsContract>,
    IAddableEntityService<VictimObservationHintFormInputContract>,
    IEditableEntityService<VictimObservationHintFormInputContract>,
    IUniqueEntityService,
    IExportableEntityService<VictimObservationHintFormInputContract>
{
    List<GetVictimHintContract> GetAll();
}
