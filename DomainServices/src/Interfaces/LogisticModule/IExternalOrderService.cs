/*
 * Manages the external orders of a landmark object and their documents: paged listing, add, update
 * and delete.
 */
namespace Interfaces.LogisticModule
{
    using DomainServices.Contracts.Common;
    using Contracts.LogisticModule;
    using Contracts.LogisticModule.SortContracts;
    using System;
    using System.Collections.Generic;
    using System.Threading.Tasks;

    public interface IExternalOrderService
    {
        /// <summary>
        /// Paged through a sort contract, with ExternalOrderOrderOptions as the sort choices.
        /// </summary>
        Task<PagedContract<ExternalOrderContract, Enums.PagedSort.ExternalOrderOrderOptions>> GetExternalOrders(Guid landmarkObjectId, PagedExternalOrderSortContract sortContract);
        Task<AddOperationResultContract> AddExternalOrder(ExternalOrderContract contract);
        Task<OperationResultContract> UpdateExternalOrder(ExternalOrderContract contract);
        Task<OperationResultContract> DeleteExternalOrder(Guid id);
        /// <summary>
        /// Documents hang off an external order id, while deleting one needs only the document id.
        /// </summary>
        Task<AddOperationResultContract> AddDocument(Guid externalOrderId, ExternalOrderDocumentContract contract);
        Task<List<ExternalOrderDocumentContract>> GetDocuments(Guid externalOrderId);
        Task<OperationResultContract> DeleteDocument(Guid documentId);
    }
}
