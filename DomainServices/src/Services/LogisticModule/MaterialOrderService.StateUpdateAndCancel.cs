/*
 * Moves material orders through their state sequence and applies a single state change to one
 * order, adjusting landmark stock as it goes. UpdateMaterialOrderState groups a request's listed
 * orders by their current state and advances each group one step. It saves after each group and
 * sends notifications, then commits one transaction. CancelMaterialOrder sets a caller-chosen
 * state on one order. On delivery it rebuilds the stock row through CreateOrUpdateStock, and on
 * return it sends the material back to the warehouse. Both methods work inside a shared data
 * context scope and a transaction, rolling back and rethrowing on any exception.
 */
using System.Linq.Expressions;
using Common.Attributes;
using Common.Enums;
using Common.Enums.EntityEnums;
using DomainModel.Entitites;
using DomainServices.Contracts.Common;
using Enums.EntityEnums;
using Interfaces.LogisticModule;
using Microsoft.EntityFrameworkCore;
using static System.Formats.Asn1.AsnWriter;
using DomainModel.Common.Entities.Abstractions;
using Common;
using Microsoft.AspNetCore.Http;
using Common.Extensions;
using Contracts.LogisticModule;

namespace Services.LogisticModule
{
    public partial class MaterialOrderService : IMaterialOrderService
    {
        /// <summary>
        /// Each contract entry names an order by Id and may carry a ReturnedQuantity. Ids that do
        /// not belong to the request are ignored, and an empty list changes nothing but still
        /// commits and reports success.
        /// </summary>
        public async Task<OperationResultContract> UpdateMaterialOrderState(Guid requestId, List<UpdateMaterialOrderState> contract)
        {
            // The shared scope is opened before the transaction scope and disposed after it, so
            // every repository call below runs under both.
            using (dataContextProvider.CreateSharedDataContextScope())
            await using (var transaction = dataContextProvider.CreateTransactionScope())
            {
                try
                {
                    // Requested materials and their ordered materials are loaded eagerly so the
                    // request's orders can be filtered and changed without further queries.
                    var request = await materialRequestRepository.GetAll()
                        .Include(x => x.RequestedMaterials)
                        .ThenInclude(x => x.OrderedMaterials)
                        .FirstOrDefaultAsync(x => x.Id == requestId);

                    if (request == null)
                        return new OperationResultContract(false, "Material request not found");

                    var allOrderIds = contract.Select(x => x.Id).ToList();
                    // Grouping is by the order's current state, not the target state. Every order
                    // in a group therefore moves to the same next state, and each group is saved
                    // and notified once.
                    var groupedNewStates = request.OrderedMaterials.Where(x => allOrderIds.Contains(x.Id))
                        .GroupBy(x => x.State)
                        .ToList();

                    Guid? organogramAreaId = request.OrganogramAreaId;

                    foreach (var group in groupedNewStates)
                    {
                        var orderState = group.Key;
                        var ordersInGroup = group.ToList();
                        var nextState = OrderedMaterial.GetNextState(orderState);
                        var groupIds = ordersInGroup.Select(x => x.Id).ToList();

                        // Orders already at Completed or later can only advance when the request
                        // has an organogram area. Here the groups already saved are committed and
                        // the call reports failure for the rest.
                        if (orderState >= MaterialOrderState.Completed && !organogramAreaId.HasValue)
                        {
                            await transaction.CommitAsync();
                            return new OperationResultContract(false, "Cannot advance state of orders after completed wo a organogramAreaId!");
                        }

                        foreach (var order in ordersInGroup)
                        {
                            order.State = nextState;
                            order.DateModified = DateTime.UtcNow;

                            // Delivery to a landmark object consumes that object's stock row for
                            // the same material. When no row matches, stock is left untouched.
                            if (nextState == MaterialOrderState.Delivered && order.LandmarkObjectId.HasValue)
                            {
                                var stock = await stockRepository.GetAll()
                                    .FirstOrDefaultAsync(x => x.LandmarkObjectId == order.LandmarkObjectId.Value
                                                           && x.PredefinedMaterialId == order.PredefinedMaterialId);

                                if (stock != null)
                                {
                                    // Delivered quantity is capped by available stock: with stock
                                    // 10 and ordered 4, it is 4 and stock becomes 6. With stock 3
                                    // and ordered 8, it is 3 and stock clamps to 0. Reserved
                                    // quantity is reduced by the ordered amount and never goes
                                    // below zero.
                                    order.DeliveredQuantity = stock.Quantity - order.OrderedQuantity >= 0
                                        ? order.OrderedQuantity
                                        : stock.Quantity;
                                    stock.ReservedQuantity = Math.Max(0, stock.ReservedQuantity - order.OrderedQuantity);
                                    stock.Quantity = Math.Max(0, stock.Quantity - order.OrderedQuantity);
                                    stock.DateModified = DateTime.UtcNow;
                                    stockRepository.Update(stock);
                                    // The stock is saved before NotifyStock so listeners read the
                                    // new quantity.
                                    await stockRepository.SaveChangesAsync();
                                    
                                    await materialNotificationService.NotifyStock(stock.Id, ActionTypeEnum.Update);
                                }
                            }

                            if (nextState == MaterialOrderState.Returned)
                            {
                                // Prefer user-provided ReturnedQuantity; fallback to DeliveredQuantity
                                var returnedQty = contract.FirstOrDefault(x => x.Id == order.Id)?.ReturnedQuantity
                                                  ?? order.DeliveredQuantity;
                                // The quantity returned to the organogram stock comes from the
                                // caller's entry for this order when given, otherwise from what
                                // was delivered.
                                order.OrganogramStockQuantity = returnedQty;
                            }

                            if (nextState == MaterialOrderState.Returned)
                                await ReturnToWarehouse(order);
                        }

                        await materialRequestRepository.SaveChangesAsync();

                        // CheckIfRequestCompleted runs after the group's save, once per group that
                        // reaches Completed.
                        if (nextState == MaterialOrderState.Completed)
                            await CheckIfRequestCompleted(requestId);

                        // Notifications are sent after the group's save, so listeners only hear
                        // about states that were written.
                        await materialNotificationService.NotifyOrderStateChangedByRequestId(
                            requestId, groupIds, nextState);

                        // Organogram listeners get one notification per distinct material in the
                        // group, only for states at Completed or beyond.
                        if (nextState >= MaterialOrderState.Completed && request.OrganogramAreaId.HasValue)
                        {
                            foreach (var predefinedMaterialId in ordersInGroup.Select(o => o.PredefinedMaterialId)
                                         .Distinct())
                            {
                                await materialNotificationService.NotifyOrganogramOrder(request.OrganogramAreaId.Value,
                                    predefinedMaterialId, nextState);
                            }
                        }
                    }

                    // One commit for all groups: the transaction can be committed only once.
                    await transaction.CommitAsync();
                    return new OperationResultContract(true, "Order states updated successfully");
                }
                catch (Exception ex)
                {
                    // The rollback discards uncommitted changes, and the original exception still
                    // reaches the caller.
                    await transaction.RollbackAsync();
                    throw;
                }
            }
        }

        /// <summary>
        /// Despite the name, any target state may be passed. Only Delivered (with a landmark
        /// object) and Returned trigger stock work, and every other state just sets the field.
        /// </summary>
        public async Task<OperationResultContract> CancelMaterialOrder(Guid id, MaterialOrderState state)
        {
            using (dataContextProvider.CreateSharedDataContextScope())
            await using (var transaction = dataContextProvider.CreateTransactionScope())
            {
                try
                {
                    var entity = await orderedMaterialsRepository.GetFirstOrDefaultAsync(x => x.Id == id);

                    if (entity == null)
                    {
                        return new OperationResultContract(false, "Material order not found");
                    }

                    // previousState is captured before the overwrite.
                    var previousState = entity.State;
                    entity.State = state;
                    entity.DateModified = DateTime.UtcNow;

                    if (state == MaterialOrderState.Delivered && entity.LandmarkObjectId != null)
                    {
                        //new delivery
                        var stock = await stockRepository.GetAll()
                            .FirstOrDefaultAsync(x => x.LandmarkObjectId == entity.LandmarkObjectId.Value &&
                                                      x.PredefinedMaterialId == entity.PredefinedMaterialId);
                       // Passing stock:null with the found row's Id makes CreateOrUpdateStock
                       // reload that row by Id, or create one when no row was found. Because ??
                       // binds looser than +, Quantity is the existing row's quantity when a row
                       // exists and the ordered quantity when none does.
                       var udpdatedStock = await CreateOrUpdateStock(stock?.Id, stock:null,
                            new MaterialStockContract()
                            {
                                LandmarkObjectId = entity.LandmarkObjectId.Value,
                                PredefinedMaterialId = entity.PredefinedMaterialId,
                                Quantity = stock?.Quantity ?? 0 + entity.OrderedQuantity,
                                UnitOfMeasure = entity.PredefinedMaterial?.UnitOfMeasure
                            });
                       
                       if (udpdatedStock != null)
                       {
                           // Same capping as the group update: with quantity 10 and ordered 4,
                           // delivered is 4. With quantity 3, delivered is 3.
                           entity.DeliveredQuantity = udpdatedStock.Quantity - entity.OrderedQuantity >= 0 ?  entity.OrderedQuantity : udpdatedStock.Quantity;
                           udpdatedStock.ReservedQuantity = Math.Max(0, udpdatedStock.ReservedQuantity - entity.OrderedQuantity);
                          
                           // Subtracts the delivered amount: 10 becomes 6 when 4 was ordered, and
                           // 3 becomes 0 when 8 was ordered.
                           udpdatedStock.Quantity -= udpdatedStock.Quantity - entity.OrderedQuantity >= 0 ?  entity.OrderedQuantity : udpdatedStock.Quantity;
                           udpdatedStock.DateModified = DateTime.UtcNow;
                           stockRepository.Update(udpdatedStock);
                           await stockRepository.SaveChangesAsync();
                           await materialNotificationService.NotifyStock(udpdatedStock.Id, ActionTypeEnum.Update);
                       }
                    }
                    else if (state == MaterialOrderState.Returned)
                        await ReturnToWarehouse(entity);

                    // The order is saved through its own repository and then through the request
                    // repository before the single commit.
                    orderedMaterialsRepository.Update(entity);
                    
                    await orderedMaterialsRepository.SaveChangesAsync();

                    await materialRequestRepository.SaveChangesAsync();
                    
                    // The not-found path returns without committing, so the transaction is
                    // disposed with no changes written.
                    await transaction.CommitAsync();
                    return new OperationResultContract(true, "Order canceled successfully!");
                }
                catch (Exception e)
                {
                    await transaction.RollbackAsync();
                    throw;
                }
            }
        }

        /// <summary>
        /// Updates the stock row with the given id (or the given stock) to the contract's quantity,
        /// or creates a new row for the contract's landmark object and material when there is none.
        /// </summary>
        private async Task<Stock> CreateOrUpdateStock(Guid? stockId, Stock stock, MaterialStockContract contract)
        {
            // A stock passed in wins. Otherwise it is loaded by Id, and a null Id leaves it null
            // so a new row is created.
            stock ??= stockId.HasValue ? await stockRepository.GetFirstOrDefaultAsync(x => x.Id == stockId.Value) : null;

            if (stock == null)
            {
                // A new row takes its landmark object, material and quantity from the contract and
                // gets a fresh Id.
                stock = new Stock
                {
                    Id = Guid.NewGuid(),
                    LandmarkObjectId = contract.LandmarkObjectId,
                    PredefinedMaterialId = contract.PredefinedMaterialId,
                    Quantity = contract.Quantity,
                    DateCreated = DateTime.UtcNow,
                    DateModified = DateTime.UtcNow
                };
                stockRepository.Add(stock);
            }
            else
            {
                // An existing row has its quantity replaced with the contract's value, not added
                // to.
                stock.Quantity = contract.Quantity;
                stock.DateModified = DateTime.UtcNow;
                stockRepository.Update(stock);
            }

            // The save happens here, so callers receive a row already written within the current
            // transaction.
            await stockRepository.SaveChangesAsync();
            return stock;
        }
    }
}
