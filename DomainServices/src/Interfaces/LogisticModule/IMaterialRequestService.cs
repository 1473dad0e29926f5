/*
 * Moves material requests through their states. It covers add or update, paged listing, accept,
 * decline with a reason, accept delivery and delete. Forms, stats, history and filter options are
 * provided as well.
 */
namespace Interfaces.LogisticModule
{
    using DomainServices.Contracts.Common;
    using Services.LogisticModule;
    using Contracts.LogisticModule;
    using Contracts.LogisticModule.SortContracts;
    using System;
    using System.Collections.Generic;
    using System.Threading.Tasks;

    public interface IMaterialRequestService
    {
        Task<AddOperationResultContract> AddUpdateMaterialRequest(MaterialRequestContract contract);
        Task<PagedContract<MaterialRequestContract, Enums.PagedSort.MaterialRequestOrderOptions>> GetMaterialRequests(PagedRequestSortContract sortContract);
        /// <summary>
        /// Sets the state directly by enum, besides the dedicated accept, decline and delivery
        /// methods.
        /// </summary>
        Task<OperationResultContract> ChangeRequestState(Guid id, Enums.EntityEnums.MaterialRequestState state);
        Task<MaterialRequestAddFormContract> GetAcceptForm(Guid id);
        Task<OperationResultContract> AcceptRequest(AcceptMaterialRequest contract);
        /// <summary>
        /// Stats, the add form and filter options are scoped by mission id. The accept, in-progress
        /// and edit forms are scoped by request id.
        /// </summary>
        Task<GetMaterialRequestStatsContract> GetMaterialRequestStats(Guid missionId);
        Task<OperationResultContract> DeleteRequest(Guid id);
        Task<MaterialsRequestInProgressFormContract> GetInProgressForm(Guid id);
        Task<List<MaterialRequestHistoryContract>> GetMaterialRequestHistory(Guid id);
        /// <summary>
        /// The reason is a free-text string.
        /// </summary>
        Task<OperationResultContract> DeclineRequest(Guid id, string reason);
        Task<OperationResultContract> AcceptDelivery(Guid id);
        Task<MaterialRequestAddFormData> GetMaterialRequestAddForm(Guid missionId);
        Task<MaterialRequestEditFormData> GetMaterialRequestEditForm(Guid id);
        Task<MaterialRequestFilterOptionsContract> GetMaterialFilterOptions(Guid missionId);
    }
}
