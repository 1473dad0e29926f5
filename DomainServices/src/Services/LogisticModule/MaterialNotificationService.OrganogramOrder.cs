/*
 * Sends clients a stock change for one organogram area, material and order state. The public
 * method first builds the area's inventory summary from ordered materials that have delivered
 * quantities. It then wraps that summary in a stock notification and passes it to the logistics
 * client notifier. A found summary is sent as an update, and an empty result is sent as a delete.
 */
using Common;
using Common.Enums.EntityEnums;
using Contracts.LogisticModule;
using Contracts.LogisticModule.signalR;
using Enums;
using Enums.EntityEnums;
using Interfaces.LogisticModule;
using MediatR;
using Microsoft.AspNetCore.Http;
using Microsoft.EntityFrameworkCore;

namespace Services.LogisticModule;

public partial class MaterialNotificationService : IMaterialNotificationService
{
	public async Task NotifyOrganogramOrder(
	Guid organogramAreaId,
	Guid predefinedMaterialId,
	MaterialOrderState state)
	{
		var changedData = await GetAvailableMaterialsByStateForDepartment(organogramAreaId, predefinedMaterialId, state);


        // When no delivered rows match, the summary is null, so clients are told to delete the
        // entry and Data stays null.
        LogisticsChangeNotification<MaterialInventoryContract> notification = new(
            LogisticsChangeNotificationDataType.Stock)
        {
            ActionType = (changedData != null) ? ActionTypeEnum.Update : ActionTypeEnum.Delete,
            Data = changedData
        };

        await logisticsClientNotifier.NotifyOrganogramOrder(organogramAreaId, state, notification);
	}

	private async Task<MaterialInventoryContract> GetAvailableMaterialsByStateForDepartment(
	Guid organogramAreaId,
	Guid predefinedMaterialId,
	MaterialOrderState state)
	{
		// A row matches if the request's area or the row's own area equals the given area.
		// Grouping on a single fixed material id forms at most one group, and FirstOrDefaultAsync
		// yields null when no row matches. Quantity and AvailableQuantity hold the same delivered
		// sum: deliveries of 3 and 2 give 5 for both. The warehouse count covers distinct non-null
		// landmark ids.
		return await orderedMaterialsRepository.GetAll()
			.Include(x => x.PredefinedMaterial)
			.Include(x => x.MaterialRequest)
			.Include(x => x.LandmarkObject)
			.Where(x =>
				(x.MaterialRequest.OrganogramAreaId == organogramAreaId || x.OrganogramAreaId == organogramAreaId) &&
				x.PredefinedMaterialId == predefinedMaterialId &&
				x.State == state &&
				x.DeliveredQuantity.HasValue &&
				x.DeliveredQuantity.Value > 0)
			.GroupBy(x => new {
				x.PredefinedMaterialId,
				Name = x.PredefinedMaterial.Name,
				UnitOfMeasure = x.PredefinedMaterial.UnitOfMeasure,
				DangerousGoods = x.PredefinedMaterial.DangerousGoods
			})
			.Select(g => new MaterialInventoryContract
			{
				PredefinedMaterialId = g.Key.PredefinedMaterialId,
				
				// Información del material
				Name = g.Key.Name,
				UnitOfMeasure = g.Key.UnitOfMeasure,
				DangerousGoods = g.Key.DangerousGoods,
				
				// Cálculos de inventario del área
				Quantity = g.Sum(s => s.DeliveredQuantity ?? 0d),                     // Total material en el área
				ReservedQuantity = 0d,                   // Sin ninguna solicitud=0 
				AvailableQuantity = g.Sum(s => s.DeliveredQuantity ?? 0d),           // Disponible en la área
				AvailableWarehousesCount = g.Where(s => s.LandmarkObjectId.HasValue).Select(s => s.LandmarkObjectId).Distinct().Count(),   // Numero de almacenes con material disponible
				WarehouseToDisplay= g.Where(s=> s.LandmarkObject != null).Select(s=> s.LandmarkObject.Name).FirstOrDefault()

			})
			.AsNoTracking()
			.FirstOrDefaultAsync();
	}
}
