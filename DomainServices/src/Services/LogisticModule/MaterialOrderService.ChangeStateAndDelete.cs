/*
 * Changes the state of a material order and deletes organogram orders. Each runs inside a shared
 * data context scope and a transaction that is committed on success and rolled back before
 * rethrowing on any exception. A state change loads the order with its requested materials and
 * material request, and it refuses missing orders and moves away from Completed other than to
 * Returned. On delivery it lowers the matching warehouse stock before saving the order. Both paths
 * report through the material notification service, and validation failures come back as an
 * unsuccessful OperationResultContract rather than an exception.
 */
using Common.Enums.EntityEnums;
using Common.Interfaces;
using DomainModel;
using DomainModel.Common.Entities.Abstractions;
using DomainModel.Entitites;
using DomainServices.Attributes;
using DomainServices.Contracts.Common;
using Enums;
using Enums.EntityEnums;
using Framework.DataAccess.DataContext;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.EntityFrameworkCore;
using Interfaces.LogisticModule;

namespace Services.LogisticModule;

public partial class MaterialOrderService : IMaterialOrderService
{
    public async Task<OperationResultContract> ChangeMaterialOrderStateAsync(Guid id, MaterialOrderState state)
    {
        using var _ = dataContextProvider.CreateSharedDataContextScope();
        await using var transaction = dataContextProvider.CreateTransactionScope();

        try
        {
            // The includes are used further down: RequestedMaterials supplies the request id
            // checked on completion, and MaterialRequest supplies the fallback organogram area.
            var order = await orderedMaterialsRepository
                .GetAll()
                .Include(x => x.RequestedMaterials)
                .Include(x => x.MaterialRequest)
                .FirstOrDefaultAsync(x => x.Id == id);

            if (order is null)
                return new OperationResultContract
                {
                    Success = false,
                    Message = "Order not found"
                };



            // A repeated call with the current state writes nothing, sends no notifications and
            // still reports success.
            if (state == order.State)
            {
                return new OperationResultContract
                {
                    Success = true,
                    Message = "Order state is already the same"
                };
            }

            // A completed order may move only to Returned; every other target state is refused.
            if (order.State == MaterialOrderState.Completed && state != MaterialOrderState.Returned)
            {
                return new OperationResultContract
                {
                    Success = false,
                    Message = "Cannot change state of a completed order"
                };
            }

            // When transitioning to Delivered (or directly from Pending to Completed), remove the
            // reserved quantity (and physical quantity) from the matching warehouse stock.
            if ((state == MaterialOrderState.Delivered ||
                 (order.State == MaterialOrderState.Pending && state == MaterialOrderState.Completed)) &&
                order.LandmarkObjectId.HasValue)
            {
                var warehouseStock = await stockRepository.GetAll().FirstOrDefaultAsync(x =>
                    x.LandmarkObjectId == order.LandmarkObjectId.Value &&
                    x.PredefinedMaterialId == order.PredefinedMaterialId);

                if (warehouseStock is not null)
                {
                    // Both quantities drop by the ordered amount and are clamped at zero, so with
                    // 3 reserved and 5 ordered the reserved quantity becomes 0, not -2.
                    warehouseStock.ReservedQuantity = Math.Max(0, warehouseStock.ReservedQuantity - order.OrderedQuantity);
                    warehouseStock.Quantity = Math.Max(0, warehouseStock.Quantity - order.OrderedQuantity);
                    warehouseStock.DateModified = DateTime.UtcNow;

                    stockRepository.Update(warehouseStock);
                    // The stock is saved and announced before the order is updated. When no stock
                    // row matches, this step is skipped silently and the state change still goes
                    // ahead.
                    await stockRepository.SaveChangesAsync();
                    await materialNotificationService.NotifyStock(warehouseStock.Id, ActionTypeEnum.Update);
                }
            }

            // When a returned order is taken back, return the material to the warehouse
            if (order.State == MaterialOrderState.Returned && state == MaterialOrderState.Returned && order.LandmarkObjectId is not null)
            {
                await ReturnToWarehouse(order);
            }

            // Update order
            var oldState = order.State;
            // The previous state is kept in oldState before this overwrite so the order and
            // organogram notifications can report both states.
            order.State = state;
            order.DateModified = DateTime.UtcNow;

            orderedMaterialsRepository.Update(order);

            if (state == MaterialOrderState.Completed)
            {
                // The request id is null when the order has no requested materials, and it is
                // passed on as null.
                await CheckIfRequestCompleted(order.RequestedMaterials?.MaterialRequestId);
            }

            await orderedMaterialsRepository.SaveChangesAsync();
            await materialNotificationService.NotifyOrder(order.Id, ActionTypeEnum.Update, oldState);

            // Notify organogram order availability
            Guid? organogramAreaId = order.OrganogramAreaId ?? order.MaterialRequest?.OrganogramAreaId;
            // The organogram area comes from the order first and falls back to its material
            // request; with neither, no organogram notification is sent.
            if (organogramAreaId.HasValue)
            {
                // Notify new order state
                await materialNotificationService.NotifyOrganogramOrder(
                    organogramAreaId.Value, order.PredefinedMaterialId, state);

                // Notify previous order state too (if state changed)
                if (oldState != state)
                {
                    await materialNotificationService.NotifyOrganogramOrder(
                        organogramAreaId.Value, order.PredefinedMaterialId, oldState);
                }
            }

            // The commit comes only after all saves and notifications; an exception in any step
            // above goes to the catch instead.
            await transaction.CommitAsync();

            return new OperationResultContract
            {
                Success = true,
                Message = "Order state updated successfully"
            };
        }
        catch (Exception ex)
        {
            // Rolls back and rethrows the original exception, so callers get the exception rather
            // than a result object.
            await transaction.RollbackAsync();
            throw;
        }
    }

    public async Task<OperationResultContract> DeleteOrganogramOrderAsync(Guid orderId)
    {
        using var _ = dataContextProvider.CreateSharedDataContextScope();
        await using var transaction = dataContextProvider.CreateTransactionScope();

        try
        {
            var order = await orderedMaterialsRepository
                .GetAll()
                .FirstOrDefaultAsync(x => x.Id == orderId);

            if (order is null)
                return new OperationResultContract { Success = false, Message = "Order not found." };

            // Orders without an organogram area are refused, which limits this method to
            // organogram orders.
            if (order.OrganogramAreaId is null)
                return new OperationResultContract { Success = false, Message = "Only organogram orders can be deleted." };

            // The area, state and material are copied before deletion so the notification after
            // the commit can still use them.
            var organogramAreaId = order.OrganogramAreaId.Value;
            var state = order.State;
            var predefinedMaterialId = order.PredefinedMaterialId;

            await orderedMaterialsRepository.DeleteAsync(order);
            await transaction.CommitAsync();

            // The notification is sent only after the commit, so it describes a deletion that has
            // already been committed.
            await materialNotificationService.NotifyOrganogramOrder(organogramAreaId, predefinedMaterialId, state);

            return new OperationResultContract { Success = true };
        }
        catch (Exception ex)
        {
            await transaction.RollbackAsync();
            throw;
        }
    }

}
