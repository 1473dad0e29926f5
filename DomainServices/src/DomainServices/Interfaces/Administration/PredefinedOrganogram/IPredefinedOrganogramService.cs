/*
 * Declares the service for predefined organograms, which reads a list, a form and single items by
 * id.
 */
using DomainServices.Contracts.Administration.PredefinedOrganogram;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Import;
using DomainServices.Interfaces.Administration.Common;
using DomainServices.Interfaces.Synchronization.Administration;

namespace DomainServices.Interfaces.Administration.PredefinedOrganogram;

/// <summary>
/// Unlike most services here, add, edit and delete each use their own contract, and export uses a
/// separate import contract.
/// </summary>
public interface IPredefinedOrganogramService : ISynchronizedAdministrativeEntityService<PredefinedOrganogramAddContract, PredefinedOrganogramEditContract, PredefinedOrganogramDeleteContract>,
    IAddableEntityService<PredefinedOrganogramAddContract>,
    IEditableEntityService<PredefinedOrganogramEditContract>,
    IUniqueEntityService, IExportableEntityService<PredefinedOrganogramImportContract>
{
    Task<IList<PredefinedOrganogramGetAllContract>> GetAll();
    Task<PredefinedOrganogramGetFormContract> GetForm();
    Task<PredefinedOrganogramGetContract> GetByIdAsync(Guid id);
}
