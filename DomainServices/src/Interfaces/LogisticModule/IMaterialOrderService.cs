/*
 * Handles material orders. It adds them and lists them paged per landmark object or across
 * accessible warehouses. It also changes states and provides stats, filter options,
 * organogram-area orders and documents.
 */
namespace Interfaces.LogisticModule
{
    using DomainModel.Entitites;
    using DomainServices.Contracts.Common;
    using Contracts.LogisticModule;
    using Contracts.LogisticModule.SortContracts;
    using System;
    using System.Collections.Generic;
    using System.Threading.Tasks;

  public interface IMaterialOrderService
    {
        /// <summary>
        /// Takes ordered-material entities, not contracts, and returns a list of Guids.
        /// </summary>
        Task<List<Guid>> AddOrders(List<OrderedMaterial> newOrders);

        Task<PagedContract<MaterialRequestContract, Enums.PagedSort.MaterialRequestOrderOptions>>
            GetMaterialOrdersAsync(Guid landmarkObjectId, PagedOrderSortContract contract);

        /// <summary>
        /// Gives the same paged result as GetMaterialOrdersAsync but takes no landmark object id.
        /// </summary>
        Task<PagedContract<MaterialRequestContract, Enums.PagedSort.MaterialRequestOrderOptions>>
            GetMaterialOrdersForAccessibleWarehousesAsync(PagedOrderSortContract contract);
        Task<AddOperationResultContract> AddUpdateMaterialOrdersAsync(UpdateMaterialOrderContract contract);
        Task<GetMaterialOrderStatsContract> GetMaterialOrderStatsAsync(Guid landmarkObjectId);
        Task<OperationResultContract> ChangeOrderState(Guid id, Enums.EntityEnums.MaterialOrderState state);
        /// <summary>
        /// Takes a request id and a list of per-order state updates.
        /// </summary>
        Task<OperationResultContract> AdvanceOrderStateByRequestId(Guid requestId, List<UpdateMaterialOrderState> orders);
        Task<MaterialRequestFilterOptionsContract> GetMaterialFilterOptions(Guid landmarkObjectId);
        /// <summary>
        /// Overview stats take no landmark object id, unlike GetMaterialOrderStatsAsync.
        /// </summary>
        Task<GetMaterialOrderStatsContract> GetMaterialOrderOverviewStatsAsync();

        /// <summary>
        /// Filters by organogram area, predefined material and a single order state.
        /// </summary>
        Task<List<GetMaterialOrderContract>> GetMaterialOrdersForOrganogramAreaAsync(
            Guid organogramAreaId,
            Guid predefinedMaterialId,
            Enums.EntityEnums.MaterialOrderState state);

        Task<AddOperationResultContract> AddUpdateMaterialOrderForOrganogramAsync(AddUpdateMaterialOrderForOrganogramContract contract);

        /// <summary>
        /// Documents attach to a material request id; deleting one needs only the document id.
        /// </summary>
        Task<AddOperationResultContract> AddDocument(Guid materialRequestId, MaterialRequestDocumentContract contract);
        Task<List<MaterialRequestDocumentContract>> GetDocuments(Guid materialRequestId);
        Task<OperationResultContract> DeleteDocument(Guid documentId);
        Task<OperationResultContract> DeleteOrganogramOrderAsync(Guid orderId);
    }
}
