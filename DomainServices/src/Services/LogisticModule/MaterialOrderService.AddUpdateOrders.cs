/*
 * Records material orders for organogram areas and changes the state of existing orders.
 * AddUpdateMaterialOrderForOrganogram validates the contract and the caller's session. Then,
 * inside a shared data-context scope and a transaction, it does one of three things: edits an
 * order by Id, merges into an existing Delivered order for the same area and material, or adds a
 * new Delivered order. After the commit it notifies the area. UpdateMaterialOrder sets one order's
 * state and saves it outside any transaction. Both methods return either the affected order Id or
 * a failure message.
 */
using Common;
using Contracts.LogisticModule;
using DomainModel.Common.Entities.Abstractions;
using DomainModel.Entitites;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Security;
using Enums.EntityEnums;
using Framework.DataAccess.DataContext;
using Framework.DataAccess.DataContext.Repositories;
using Interfaces.LogisticModule;
using Microsoft.EntityFrameworkCore;
using NLog;
using System;
using System.Linq;
using System.Security.Claims;
using System.Text.Json;
using System.Threading.Tasks;

namespace Services.LogisticModule
{
public partial class MaterialOrderService : IMaterialOrderService
{
        public async Task<AddOperationResultContract> AddUpdateMaterialOrderForOrganogram(AddUpdateMaterialOrderForOrganogramContract contract)
    {
        // An invalid contract returns before any database or session access.
        if (!contract.IsValid(out var validationError))
            return AddOperationResultContract.ResFail(validationError);

        // Validate organogram area exists and has a mission
        if (contract.OrganogramAreaId is not null && contract.OrganogramAreaId != Guid.Empty)
        {
            var organogramArea = await organogramAreaRepository.GetAll()
                .FirstOrDefaultAsync(x => x.Id == contract.OrganogramAreaId.Value);

            // Fails if the area row is missing or its MissionId is null. The area id is only
            // checked when supplied, so edits may omit it.
            if (organogramArea?.MissionId is null)
                return AddOperationResultContract.ResFail("Organogram area not found or has no mission.");
        }

        var currentUser = await userSessionManager.GetCurrentUserSession();
        // A null CurrentRoleId becomes Guid.Empty, so the single check below rejects both cases.
        // Apart from that check, the value is not read here.
        var currentOrganogramAreaId = currentUser.CurrentRoleId ?? Guid.Empty;

        if (currentOrganogramAreaId == Guid.Empty)
            return AddOperationResultContract.ResFail("No active role found for current user.");

        using var sharedScope = dataContextProvider.CreateSharedDataContextScope();
        // With using declarations, the transaction is disposed before the shared scope that was
        // opened ahead of it.
        await using var transaction = dataContextProvider.CreateTransactionScope();

        try
        {
            Guid resultId;

            // A supplied Id means an edit. The query only matches orders linked to an organogram
            // area or a landmark object.
            if (contract.Id is not null)
            {
                // Update existing order
                var order = await orderedMaterialsRepository.GetAll()
                    .FirstOrDefaultAsync(x => x.Id == contract.Id.Value &&
                        (x.OrganogramAreaId != null || x.LandmarkObjectId != null)
                    );

                if (order is null)
                    return AddOperationResultContract.ResFail("Order not found.");

                order.DateModified = DateTime.UtcNow;
                // Quantities are replaced only on organogram orders; landmark orders keep theirs.
                // The stock quantity on the next line is overwritten either way, including with
                // null.
                if (order.OrganogramAreaId != null)
                {
                    order.OrderedQuantity = contract.Quantity;
                    order.DeliveredQuantity = contract.Quantity;
                }

                // Update organogram stock quantity
                order.OrganogramStockQuantity = contract.OrganogramStockQuantity;

                resultId = order.Id;
            }
            else
            {

                // creating a new order line
                if (contract.OrganogramAreaId is null || contract.OrganogramAreaId == Guid.Empty)
                    return AddOperationResultContract.ResFail("OrganogramAreaId is required when creating a new order.");

                // Check if an order for this organogram area and predefined material already exists
                var existingOrder = await orderedMaterialsRepository.GetAll()
                    .FirstOrDefaultAsync(x => x.OrganogramAreaId == contract.OrganogramAreaId.Value &&
                        x.PredefinedMaterialId == contract.PredefinedMaterialId &&
                        x.State == MaterialOrderState.Delivered);

                // A Delivered order for the same area and material absorbs the new quantity. For
                // example, ordered 5, delivered 5 plus a quantity of 3 gives 8 and 8. Unlike the
                // edit path, a null stock quantity leaves the stored value unchanged.
                if (existingOrder is not null)
                {
                    // Update the existing order instead of creating a duplicate
                    existingOrder.DateModified = DateTime.UtcNow;
                    existingOrder.OrderedQuantity += contract.Quantity;
                    existingOrder.DeliveredQuantity = existingOrder.DeliveredQuantity + contract.Quantity;

                    // Update organogram stock quantity if provided
                    if (contract.OrganogramStockQuantity.HasValue)
                        existingOrder.OrganogramStockQuantity = contract.OrganogramStockQuantity;

                    resultId = existingOrder.Id;
                }
                else
                {
                    var newOrder = new OrderedMaterial
                    {
                        Id = Guid.NewGuid(),
                        PredefinedMaterialId = contract.PredefinedMaterialId,
                        OrderedQuantity = contract.Quantity,
                        DeliveredQuantity = contract.Quantity,
                        OrganogramStockQuantity = contract.OrganogramStockQuantity,
                        OrganogramAreaId = contract.OrganogramAreaId.Value,
                        State = MaterialOrderState.Delivered,
                        DateCreated = DateTime.UtcNow,
                        DateModified = DateTime.UtcNow,
                    };


                    // The Id returned by AddAsync becomes the result, not the Guid assigned above.
                    resultId = await orderedMaterialsRepository.AddAsync(newOrder);
                }
            }

            // Changes are saved before the commit. Any exception in this block rolls back and is
            // rethrown to the caller.
            await orderedMaterialsRepository.SaveChangesAsync();
            await transaction.CommitAsync();

            // Send automatic notification to the organogram consumer
            if (contract.OrganogramAreaId is not null && contract.OrganogramAreaId != Guid.Empty)
            {
                // This runs only after the commit and only when the contract carries an area id.
                // Edits without one notify nobody. The state sent is always Delivered.
                await materialNotificationService.NotifyOrganogramOrder(
                    contract.OrganogramAreaId.Value,
                    contract.PredefinedMaterialId,
                    MaterialOrderState.Delivered);
            }

            return AddOperationResultContract.ResSuccess(resultId);
        }
        catch (Exception ex)
        {
            await transaction.RollbackAsync();
            throw;
        }
    }

        public async Task<AddOperationResultContract> UpdateMaterialOrder(UpdateMaterialOrderContract contract)
    {
        // This matches orders with a non-empty landmark object link, or Delivered orders whose
        // area id is not Guid.Empty.
        var order = await orderedMaterialsRepository.GetAll()
            .FirstOrDefaultAsync(x => x.Id == contract.Id &&
                ((x.LandmarkObjectId != null && x.LandmarkObjectId != Guid.Empty) || (x.OrganogramAreaId != Guid.Empty && x.State == MaterialOrderState.Delivered)));

        if (order is null)
            return AddOperationResultContract.ResFail("Order not found.");

        order.DateModified = DateTime.UtcNow;
        // The new state is copied from the contract as is. No transition between states is
        // checked.
        order.State = contract.State;

        await orderedMaterialsRepository.SaveChangesAsync();

        return AddOperationResultContract.ResSuccess(order.Id);
    }
}
}
