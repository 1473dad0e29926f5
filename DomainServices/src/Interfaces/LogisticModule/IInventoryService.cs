/*
 * Manages predefined materials and stock. Stock can be viewed paged per object, per department and
 * per organogram area, with matching updates and deletions. CSV import, add and edit go through
 * StockCsvContract.
 */
namespace Interfaces.LogisticModule
{
    using DomainModel.Entitites;
    using DomainServices.Contracts.Common;
    using DomainServices.Interfaces.Administration.Common;
    using DomainServices.Interfaces.Synchronization.Administration;
    using Framework.DataAccess.DataContext.Repositories;
    using Contracts.LogisticModule;
    using Contracts.LogisticModule.SortContracts;
    using System;
    using System.Collections.Generic;
    using System.Threading.Tasks;

    public interface IInventoryService
        : IImportableEntityService<StockCsvContract>, IUniqueEntityService, IAddableEntityService<StockCsvContract>, IEditableEntityService<StockCsvContract>
    {
        /// <summary>
        /// Predefined materials come back paged, sorted by PredefinedMaterialOrderOptions.
        /// </summary>
        Task<PagedContract<PredefinedMaterialContract, Enums.PredefinedMaterialOrderOptions>> GetPredefinedMaterials(PagedPredefinedMaterialSortContract sortContract);
        /// <summary>
        /// One method covers both adding and updating.
        /// </summary>
        Task<AddOperationResultContract> AddUpdatePredefinedMaterial(PredefinedMaterialContract contract);

        Task<PagedContract<MaterialStockContract, Enums.MaterialStockOrderOptions>> GetStockForObject(Guid objectId, PagedMaterialStockSortContract sortContract);
        /// <summary>
        /// The landmark object id is passed separately from the update contract.
        /// </summary>
        Task<AddOperationResultContract> AddUpdateStockForObject(Guid landmarkObjectId, UpdateStockContract contract);
        Task<PagedContract<MaterialInventoryContract, Enums.PagedSort.MaterialInventoryOrderOptions>> GetStockForDepartment(PagedMaterialInventorySortContract sortContract);
        /// <summary>
        /// Takes only a predefined material id.
        /// </summary>
        Task<MaterialInventoryDetailContract> GetDetailedStockForDepartment(Guid predefinedMaterialId);
        Task<OperationResultContract> DeleteStockEntry(Guid stockId);
        Task<List<InventoryLandmarkContract>> GetInventoryFilterOptions(Guid departmentId);
        /// <summary>
        /// Takes a list, so several predefined materials can be deleted in one call.
        /// </summary>
        Task<OperationResultContract> DeletePredefinedMaterial(List<Guid> predefinedMaterialId);

        /// <summary>
        /// Returns the same paged inventory contract as GetStockForDepartment, but scoped by an
        /// organogram area id.
        /// </summary>
        Task<PagedContract<MaterialInventoryContract, Enums.PagedSort.MaterialInventoryOrderOptions>> GetStockForOrganogrammArea(
            Guid organogramAreaId,
            PagedMaterialInventorySortContract sortContract);
    }
}
