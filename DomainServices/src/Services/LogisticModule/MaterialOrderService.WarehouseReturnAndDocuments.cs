using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Common.Attributes;
using DomainModel.Entitites;
using Framework.DataAccess.DataContext;
using Framework.DataAccess.DataContext.Repositories;
using DomainServices.Contracts.Common;
using Microsoft.EntityFrameworkCore;
using Common.Extensions;
using Contracts.LogisticModule;
using Enums.EntityEnums;
using Interfaces.LogisticModule;
using Common.Enums.EntityEnums;
using DomainServices.Contracts.DocumentArchive.Files;
using DomainServices.Interfaces.DocumentArchive;

namespace Services.LogisticModule;

public partial class MaterialOrderService : IMaterialOrderService
{
	/// <summary>
	/// Adds the order's quantity back to the stock row matching its landmark object and predefined
	/// material, creating that row if none exists. LandmarkObjectId must have a value, since .Value
	/// throws InvalidOperationException on null.
	/// </summary>
	async Task ReturnToWarehouse(OrderedMaterial order)
	{
		var stock = await stockRepository.GetAll()
			.FirstOrDefaultAsync(x => x.LandmarkObjectId == order.LandmarkObjectId.Value
			                          && x.PredefinedMaterialId == order.PredefinedMaterialId);

		// The organogram stock quantity is preferred over the delivered quantity; for example,
		// null and 5 gives 5. A result of zero or less leaves stock unchanged and sends no
		// notification.
		double returnQuantity = order.OrganogramStockQuantity ?? order.DeliveredQuantity ?? 0;
		if (returnQuantity <= 0)
			return;

		if (stock != null)
		{
			// Only Quantity grows here; ReservedQuantity keeps its current value.
			stock.Quantity += returnQuantity;
			stock.DateModified = DateTime.UtcNow;
			stockRepository.Update(stock);
			// Changes are saved before notifying, so the notification refers to a persisted stock
			// row.
			await stockRepository.SaveChangesAsync();
			await materialNotificationService.NotifyStock(stock.Id, ActionTypeEnum.Add);
		}
		else
		{
			// A new row starts with no reservation and a freshly generated id.
			var newStock = new Stock
			{
				LandmarkObjectId = order.LandmarkObjectId.Value,
				PredefinedMaterialId = order.PredefinedMaterialId,
				Quantity = returnQuantity,
				ReservedQuantity = 0,
				DateCreated = DateTime.UtcNow,
				DateModified = DateTime.UtcNow,
				Id = Guid.NewGuid()
			};
			stockRepository.Add(newStock);
			await stockRepository.SaveChangesAsync();
			await materialNotificationService.NotifyStock(newStock.Id, ActionTypeEnum.Add);
		}
	}

	public async Task<AddOperationResultContract> AddDocument(Guid materialRequestId, MaterialRequestDocumentContract contract)
	{
		// A missing request yields a failure result rather than an exception.
		bool requestExists = await materialRequestRepository.GetAll().AnyAsync(r => r.Id == materialRequestId);
		if (!requestExists)
			return AddOperationResultContract.ResFail("Material request not found.");

		var entity = new MaterialRequestDocument
		{
			MaterialRequestId = materialRequestId,
			DocumentArchiveFileId = contract.DocumentArchiveFileId,
			Name = contract.Name,
			Extension = contract.Extension
		};

		// The id returned by the repository is passed back as the new document's id.
		Guid docId = await materialRequestDocumentRepository.AddAsync(entity);
		return AddOperationResultContract.ResSuccess(docId);
	}

	public async Task<List<MaterialRequestDocumentContract>> GetDocuments(Guid materialRequestId)
	{
		// Reads without change tracking because the entities are only mapped to contracts; no
		// matches give an empty list.
		var documents = await materialRequestDocumentRepository.GetAll()
			.Where(d => d.MaterialRequestId == materialRequestId)
			.AsNoTracking()
			.ToListAsync();

		return documents.Select(d => new MaterialRequestDocumentContract(d)).ToList();
	}

	public async Task<OperationResultContract> DeleteDocument(Guid documentId)
	{
		var document = await materialRequestDocumentRepository.GetAll()
			.FirstOrDefaultAsync(d => d.Id == documentId);
		
		if (document == null)
			return new OperationResultContract(false, "Document not found.");

		// The archive file is deleted before the record, so if this call throws, the record stays.
		await documentArchiveShareService.DeleteFile(new FileLocationContract { FileId = document.DocumentArchiveFileId });
		await materialRequestDocumentRepository.DeleteAsync(document);
		return new OperationResultContract(true, "Document deleted.");
	}
}
