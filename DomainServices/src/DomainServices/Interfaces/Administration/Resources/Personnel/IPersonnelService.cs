/*
 * Declares the personnel service, using PersonnelFormInputContract for import, add, edit and
 * synchronized administration, with ListIdsContract as the id list type, plus grid, form and
 * existence queries.
 */
using DomainServices.Contracts.Administration.Resources.Personnel;
using DomainServices.Contracts.Common;
using DomainServices.Interfaces.Administration.Common;
using DomainServices.Interfaces.Synchronization.Administration;

namespace DomainServices.Interfaces.Administration.Resources.Personnel;

public interface IPersonnelService: IImportableEntityService<PersonnelFormInputContract>, IUniqueEntityService,
    IAddableEntityService<PersonnelFormInputContract>, IEditableEntityService<PersonnelFormInputContract>,
    ISynchronizedAdministrativeEntityService<PersonnelFormInputContract, PersonnelFormInputContract, ListIdsContract>
{
    /// <summary>
    /// The result type is nullable, so callers must handle a missing record.
    /// </summary>
    Task<PersonnelGridContract?> GetSingle(Guid id);
    Task<PersonnelAllDataForGridContract> GetAllDataForGrid();
    Task<PersonnelFormContract> GetForm();
    /// <summary>
    /// The only synchronous member declared here.
    /// </summary>
    bool Any(Guid id);
    Task<Guid?> GetIdByNameAsync(string s);
    Task<PersonnelFormContract> GetEditForm(Guid id);
    Task<bool> IsExistingPersonnel(PersonnelExistsInputContract contract);
}
