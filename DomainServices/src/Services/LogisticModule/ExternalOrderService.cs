/*
 * Manages external orders for a landmark object, together with their material line items and
 * attached archive documents. Listing filters by landmark and optional search text, counts the
 * matches, then sorts and pages them. Adding and updating run the same field checks in the same
 * order, and updating replaces all item lines. Deleting an order or a document removes the stored
 * archive file through the document archive share service first, then deletes the database rows,
 * with child rows removed before the parent order.
 */
using MiviZo.Attributes.OrderableProps;
using DomainModel.Entitites;
using Enums;
using Enums.EntityEnums;
using Framework.DataAccess.DataContext.Repositories;
using DomainServices.Interfaces.DocumentArchive;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.DocumentArchive.Files;
using Interfaces.LogisticModule;
using Contracts.LogisticModule;
using Contracts.LogisticModule.SortContracts;
using Contracts.Material;
using Enums.PagedSort;
using Microsoft.EntityFrameworkCore;

namespace Services.LogisticModule;

public class ExternalOrderService : IExternalOrderService
{
    private readonly IRepository<ExternalOrder> externalOrderRepository;
    private readonly IRepository<ExternalOrderItem> externalOrderItemRepository;
    private readonly IRepository<ExternalOrderDocument> externalOrderDocumentRepository;
    /// <summary>
    /// Used only by the two delete methods to remove stored files by their archive file id.
    /// </summary>
    private readonly IDocumentArchiveShareService documentArchiveShareService;

    public ExternalOrderService(
        IRepository<ExternalOrder> externalOrderRepository,
        IRepository<ExternalOrderItem> externalOrderItemRepository,
        IRepository<ExternalOrderDocument> externalOrderDocumentRepository,
        IDocumentArchiveShareService documentArchiveShareService)
    {
        this.externalOrderRepository = externalOrderRepository;
        this.externalOrderItemRepository = externalOrderItemRepository;
        this.externalOrderDocumentRepository = externalOrderDocumentRepository;
        this.documentArchiveShareService = documentArchiveShareService;
    }

    /// <summary>
    /// Returns null rather than an empty page when no sort contract is given, so callers must
    /// handle null.
    /// </summary>
    public async Task<PagedContract<ExternalOrderContract, ExternalOrderOrderOptions>> GetExternalOrders(
        Guid landmarkObjectId,
        PagedExternalOrderSortContract sortContract)
    {
        if (sortContract == null)
        {
            return null;
        }

        // Supplier and item materials are included because both the search filter and the contract
        // mapping read them; AsNoTracking fits because the entities are only read.
        var query = externalOrderRepository.GetAll()
            .Include(e => e.Supplier)
            .Include(e => e.Items)
            .ThenInclude(i => i.PredefinedMaterial)
            .Where(e => e.LandmarkObjectId == landmarkObjectId)
            .AsNoTracking();

        if (!string.IsNullOrWhiteSpace(sortContract.SearchText))
        {
            // Both sides are lowercased, so the match ignores case: searching "BER" matches city
            // "Berlin". An order is kept if any one field or any item's material name contains the
            // text.
            var searchText = sortContract.SearchText.ToLower();

            query = query.Where(e =>
                e.Supplier.Name.ToLower().Contains(searchText) ||
                e.Street.ToLower().Contains(searchText) ||
                (e.City != null && e.City.ToLower().Contains(searchText)) ||
                (e.ZipCode != null && e.ZipCode.ToLower().Contains(searchText)) ||
                e.Items.Any(i => i.PredefinedMaterial.Name.ToLower().Contains(searchText)));
        }

        // Counted after filtering but before paging, so TotalCount is the full match count: 42
        // matches with Take 10 give 10 items and TotalCount 42.
        var totalCount = await query.CountAsync();

        // Supplier name sorting is written out over the navigation property; every other option is
        // resolved by ApplyOrderingFromAttribute from the chosen option and direction.
        if (sortContract.OrderBy == ExternalOrderOrderOptions.SupplierName)
            query = sortContract.OrderDirection == PagedOrderDirection.Ascending
                ? query.OrderBy(e => e.Supplier.Name)
                : query.OrderByDescending(e => e.Supplier.Name);
        else
        {
            query = query.ApplyOrderingFromAttribute(sortContract.OrderBy, sortContract.OrderDirection);
        }

        // Paging comes after ordering, so Skip 20 with Take 10 returns rows 21 to 30 of the sorted
        // result.
        query = query.Skip(sortContract.Skip).Take(sortContract.Take);

        var result = await query.ToListAsync();
        // Mapping to contracts happens in memory after the query has run.
        var contracts = result.Select(e => new ExternalOrderContract(e)).ToList();

        return new PagedContract<ExternalOrderContract, ExternalOrderOrderOptions>(sortContract)
        {
            Items = contracts,
            TotalCount = totalCount
        };
    }

    /// <summary>
    /// Checks run in a fixed order and the first failure returns its message, so only one problem
    /// is reported per call.
    /// </summary>
    public async Task<AddOperationResultContract> AddExternalOrder(ExternalOrderContract contract)
    {
        if (string.IsNullOrWhiteSpace(contract.Street))
        {
            return AddOperationResultContract.ResFail("Street is required.");
        }

        if (string.IsNullOrWhiteSpace(contract.StreetNumber))
        {
            return AddOperationResultContract.ResFail("Street number is required.");
        }

        if (string.IsNullOrWhiteSpace(contract.ZipCode))
        {
            return AddOperationResultContract.ResFail("Zip code is required.");
        }

        if (string.IsNullOrWhiteSpace(contract.City))
        {
            return AddOperationResultContract.ResFail("City is required.");
        }

        if (contract.SupplierId == Guid.Empty)
        {
            return AddOperationResultContract.ResFail("Supplier is required.");
        }

        if (contract.Items == null || !contract.Items.Any())
        {
            return AddOperationResultContract.ResFail("At least one material is required.");
        }

        // Rejects the whole order if any line has zero or negative quantity, even when the other
        // lines are valid.
        if (contract.Items.Any(i => i.Quantity <= 0))
        {
            return AddOperationResultContract.ResFail("All material quantities must be greater than 0.");
        }

        // New orders always start Open, with created and modified times set to the same UTC
        // moment. Only material id and quantity are copied from each item contract.
        var newOrder = new ExternalOrder
        {
            SupplierId = contract.SupplierId,
            Street = contract.Street,
            StreetNumber = contract.StreetNumber,
            ZipCode = contract.ZipCode,
            City = contract.City,
            LandmarkObjectId = contract.LandmarkObjectId,
            Status = ExternalOrderState.Open,
            DateCreated = DateTime.UtcNow,
            DateModified = DateTime.UtcNow,
            Items = contract.Items.Select(i => new ExternalOrderItem
            {
                PredefinedMaterialId = i.PredefinedMaterialId,
                Quantity = i.Quantity
            }).ToList()
        };

        // The id returned by the repository is what the success result carries back to the caller.
        var id = await externalOrderRepository.AddAsync(newOrder);
        return AddOperationResultContract.ResSuccess(id);
    }

    /// <summary>
    /// The order's existence is checked before the fields, so an unknown id yields "Order not
    /// found." even when the fields are also invalid. Status, landmark and creation date are left
    /// unchanged.
    /// </summary>
    public async Task<OperationResultContract> UpdateExternalOrder(ExternalOrderContract contract)
    {
        if (contract.Id == Guid.Empty)
        {
            return new OperationResultContract(false, "Order ID is required.");
        }

        // Items are loaded on a tracked query so the old lines can be deleted and the updated
        // entity saved.
        var existing = await externalOrderRepository.GetAll()
            .Include(e => e.Items)
            .FirstOrDefaultAsync(e => e.Id == contract.Id);

        if (existing == null)
        {
            return new OperationResultContract(false, "Order not found.");
        }

        if (string.IsNullOrWhiteSpace(contract.Street))
        {
            return new OperationResultContract(false, "Street is required.");
        }

        if (string.IsNullOrWhiteSpace(contract.StreetNumber))
        {
            return new OperationResultContract(false, "Street number is required.");
        }

        if (string.IsNullOrWhiteSpace(contract.ZipCode))
        {
            return new OperationResultContract(false, "Zip code is required.");
        }

        if (string.IsNullOrWhiteSpace(contract.City))
        {
            return new OperationResultContract(false, "City is required.");
        }

        if (contract.SupplierId == Guid.Empty)
        {
            return new OperationResultContract(false, "Supplier is required.");
        }

        if (contract.Items == null || !contract.Items.Any())
        {
            return new OperationResultContract(false, "At least one material is required.");
        }

        if (contract.Items.Any(i => i.Quantity <= 0))
        {
            return new OperationResultContract(false, "All material quantities must be greater than 0.");
        }

        existing.SupplierId = contract.SupplierId;
        existing.Street = contract.Street;
        existing.StreetNumber = contract.StreetNumber;
        existing.ZipCode = contract.ZipCode;
        existing.City = contract.City;
        existing.DateModified = DateTime.UtcNow;

        // The old lines are deleted through the item repository before the collection is replaced.
        // The saved order then holds exactly the submitted lines, for example two old lines
        // swapped for three new ones.
        await externalOrderItemRepository.DeleteRangeAsync(existing.Items);

        existing.Items = contract.Items.Select(item => new ExternalOrderItem
        {
            PredefinedMaterialId = item.PredefinedMaterialId,
            Quantity = item.Quantity
        }).ToList();

        await externalOrderRepository.UpdateAsync(existing);

        return new OperationResultContract(true, "Order updated.");
    }

    /// <summary>
    /// Items and documents are loaded so that each child can be removed before the order itself.
    /// </summary>
    public async Task<OperationResultContract> DeleteExternalOrder(Guid id)
    {
        var existing = await externalOrderRepository.GetAll()
            .Include(e => e.Items)
            .Include(e => e.Documents)
            .FirstOrDefaultAsync(e => e.Id == id);

        if (existing == null)
        {
            return new OperationResultContract(false, "Order not found.");
        }

        // Each archived file is deleted one at a time, before any database row is removed.
        foreach (var doc in existing.Documents)
        {
            await documentArchiveShareService.DeleteFile(new FileLocationContract { FileId = doc.DocumentArchiveFileId });
        }

        // DeleteRangeAsync is only called when there is something to delete; the same applies to
        // the items below.
        if (existing.Documents.Any())
        {
            await externalOrderDocumentRepository.DeleteRangeAsync(existing.Documents);
        }

        if (existing.Items.Any())
        {
            await externalOrderItemRepository.DeleteRangeAsync(existing.Items);
        }

        // The parent order is deleted last, after its documents and items are gone.
        await externalOrderRepository.DeleteAsync(existing);

        return new OperationResultContract(true, "Order deleted.");
    }

    /// <summary>
    /// Only the order's existence is checked, with AnyAsync, so the order itself is never loaded.
    /// The archive file id, name and extension are stored as given.
    /// </summary>
    public async Task<AddOperationResultContract> AddDocument(Guid externalOrderId, ExternalOrderDocumentContract contract)
    {
        var orderExists = await externalOrderRepository.GetAll()
            .AnyAsync(e => e.Id == externalOrderId);

        if (!orderExists)
        {
            return AddOperationResultContract.ResFail("External order not found.");
        }

        var entity = new ExternalOrderDocument
        {
            ExternalOrderId = externalOrderId,
            DocumentArchiveFileId = contract.DocumentArchiveFileId,
            Name = contract.Name,
            Extension = contract.Extension
        };

        var docId = await externalOrderDocumentRepository.AddAsync(entity);
        return AddOperationResultContract.ResSuccess(docId);
    }

    /// <summary>
    /// Returns an empty list, not null, when the order has no documents or does not exist.
    /// </summary>
    public async Task<List<ExternalOrderDocumentContract>> GetDocuments(Guid externalOrderId)
    {
        var documents = await externalOrderDocumentRepository.GetAll()
            .Where(d => d.ExternalOrderId == externalOrderId)
            .AsNoTracking()
            .ToListAsync();
        return documents.Select(d => new ExternalOrderDocumentContract(d)).ToList();
    }

    public async Task<OperationResultContract> DeleteDocument(Guid documentId)
    {
        var document = await externalOrderDocumentRepository.GetAll()
            .FirstOrDefaultAsync(d => d.Id == documentId);

        if (document == null)
        {
            return new OperationResultContract(false, "Document not found.");
        }

        // As in order deletion, the archived file is removed before the document row.
        await documentArchiveShareService.DeleteFile(new FileLocationContract
        {
            FileId = document.DocumentArchiveFileId
        });

        await externalOrderDocumentRepository.DeleteAsync(document);
        return new OperationResultContract(true, "Document deleted.");
    }
}
