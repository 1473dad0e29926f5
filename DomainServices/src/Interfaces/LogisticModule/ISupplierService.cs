/*
 * Lists suppliers paged and sorted, adds or updates them in one call, and deletes them by id.
 */
namespace Interfaces.LogisticModule
{
    using DomainServices.Contracts.Common;
    using Contracts.LogisticModule;
    using Contracts.LogisticModule.SortContracts;
    using System;
    using System.Threading.Tasks;

    public interface ISupplierService
    {
        Task<PagedContract<SupplierContract, Enums.PagedSort.SupplierOrderOptions>> GetSuppliers(PagedSupplierSortContract sortContract);
        Task<AddOperationResultContract> AddUpdateSupplier(SupplierContract contract);
        Task<OperationResultContract> DeleteSupplier(Guid id);
    }
}
