/*
 * Builds the victim diagnose hint service from the shared synchronized, add, edit, uniqueness and
 * export contracts over VictimDiagnoseHintFormInputContract, with ListIdsContract for bulk ids.
 * Its only member of its own, GetAll, returns the hints synchronously as a list.
 */
using DomainServices.Contracts.Administration.VictimHints;
using DomainServices.Contracts.Common;
using DomainServices.Interfaces.Administration.Common;
using DomainServices.Interfaces.Synchronization.Administration;

namespace DomainServices.Interfaces.Administration.VictimDiagnoseHints;

public interface IVictimDiagnoseHintService: ISynchronizedAdministrativeEntityService<VictimDiagnoseHintFormInputContract, VictimDiagnoseHintFormInputContract, ListIdsContract>,
    IAddableEntityService<VictimDiagnoseHintFormInputContract>,
    IEditableEntityService<VictimDiagnoseHintFormInputContract>,
    IUniqueEntityService,
    IExportableEntityService<VictimDiagnoseHintFormInputContract>
{ 
    List<GetVictimHintContract> GetAll();
}
