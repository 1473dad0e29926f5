/*
 * Combines the add and edit services with a bulk delete; both add and edit contracts must be form
 * input contracts, while the delete contract may be any class.
 */
using System;
using System.Threading.Tasks;
using DomainServices.Contracts.Common;
using DomainServices.Interfaces.Administration.Common;

namespace DomainServices.Interfaces.Synchronization.Administration;

public interface ISynchronizedAdministrativeEntityService<
        AddContract,
        EditContract,
        DeleteContract>
    : IAddableEntityService<AddContract>, IEditableEntityService<EditContract>
    where AddContract : IFormInputContract
    where EditContract : IFormInputContract
    where DeleteContract : class
{
    /// <summary>
    /// dateDeleted is optional and may be null; the outcome comes back as an
    /// OperationResultContract.
    /// </summary>
    Task<OperationResultContract> DeleteMany(
        DeleteContract contract,
        DateTime? dateDeleted = null);
}
