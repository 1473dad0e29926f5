/*
 * Declares the special equipment service, using SpecialEquipmentFormInputContract for synchronized
 * administration, add, edit, export and import, with ListIdsContract as the id list type.
 */
using DomainServices.Contracts.Administration.SpecialEquipments;
using DomainServices.Contracts.Common;
using DomainServices.Interfaces.Administration.Common;
using DomainServices.Interfaces.Synchronization.Administration;

namespace DomainServices.Interfaces.Administration.SpecialEquipments;

public interface ISpecialEquipmentService :
    ISynchronizedAdministrativeEntityService<SpecialEquipmentFormInputContract, SpecialEquipmentFormInputContract, ListIdsContract>,
    IAddableEntityService<SpecialEquipmentFormInputContract>, IEditableEntityService<SpecialEquipmentFormInputContract>,
    IExportableEntityService<SpecialEquipmentFormInputContract>, IImportableEntityService<SpecialEquipmentFormInputContract>,
    IUniqueEntityService
{
    /// <summary>
    /// GetAll, GetById and Any are synchronous; of the members declared here, only GetIdByNameAsync
    /// returns a Task.
    /// </summary>
    List<GetSpecialEquipmentContract> GetAll();
    GetSpecialEquipmentContract GetById(Guid id);
    Task<Guid?> GetIdByNameAsync(string s);
    bool Any(Guid key);
}
