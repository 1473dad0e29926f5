/*
 * Creates or updates a material order inside one shared data-context scope and one database
 * transaction. The contract is validated first, then looked up by Id: a match is updated in place,
 * otherwise a new OrderedMaterial is inserted. Changes are saved and committed before the
 * notification service is called, and any exception rolls the transaction back and is rethrown.
 */
namespace Services.LogisticModule
{
    using System;
    using System.Linq;
    using System.Threading.Tasks;
    using Autofac;
    using DomainModel.Common.Entities.Abstractions;
    using DomainModel.Entitites;
    using Enums.EntityEnums;
    using Framework.DataAccess.DataContext.Repositories;
    using Interfaces.LogisticModule;
    using Microsoft.EntityFrameworkCore;
    using DomainServices.Contracts.Common;
    using Contracts.LogisticModule;
    using Microsoft.EntityFrameworkCore.Storage;

    public partial class MaterialOrderService : IMaterialOrderService
    {
        public async Task<AddOperationResultContract> UpsertOrder(UpdateMaterialOrderContract contract)
        {
            // Validation runs before any scope or transaction opens, so invalid input returns a
            // failed result with a null Id instead of throwing.
            if(!contract.IsValid(out string msg))
            {
                return new AddOperationResultContract(null, false, msg);
            }

            using IDisposable? sharedScope = dataContextProvider.CreateSharedDataContextScope();
            await using IDbContextTransaction transaction = dataContextProvider.CreateTransactionScope();

            try
            {
                // A null or empty Id skips the query. An Id that matches no row also falls through
                // to the insert path.
                var existingOrder = contract.Id != null && contract.Id != Guid.Empty ? 
                    await orderedMaterialsRepository.GetAll().FirstOrDefaultAsync(x => x.Id == contract.Id) : null;

                if(existingOrder != null)
                {
                    // Captured before the state is overwritten so the update notification can
                    // report the previous state.
                    var oldState = existingOrder.State;

                    existingOrder.PredefinedMaterialId = contract.PredefinedMaterialId;
                    existingOrder.OrderedQuantity = contract.Quantity;
                    existingOrder.State = contract.State;
                    existingOrder.DateModified = DateTime.UtcNow;

                    orderedMaterialsRepository.Update(existingOrder);

                    // Runs whenever the contract state is Delivered, even if the order was already
                    // Delivered.
                    if(contract.State == MaterialOrderState.Delivered)
                    {
                        // The request id is null when RequestedMaterials is not loaded or absent.
                        // This call happens before SaveChangesAsync, inside the open transaction.
                        await CheckIfRequestCompleted(existingOrder.RequestedMaterials?.MaterialRequestId);
                    }

                    await orderedMaterialsRepository.SaveChangesAsync();
                    await transaction.CommitAsync();

                    await materialNotificationService.NotifyOrder(existingOrder.Id, Common.Enums.EntityEnums.ActionTypeEnum.Update, oldState);

                    return new AddOperationResultContract(existingOrder.Id, true, "Updated existing order!");
                }

                // The new order always gets a fresh Guid, so a supplied but unmatched contract Id
                // is not reused.
                var entity = new OrderedMaterial()
                {
                    Id = Guid.NewGuid(),
                    PredefinedMaterialId = contract.PredefinedMaterialId,
                    OrderedQuantity = contract.Quantity,
                    State = contract.State,
                    DateCreated = DateTime.UtcNow,
                    DateModified = DateTime.UtcNow
                };

                await orderedMaterialsRepository.AddAsync(entity);
                await orderedMaterialsRepository.SaveChangesAsync();
                await transaction.CommitAsync();

                await materialNotificationService.NotifyOrder(entity.Id, Common.Enums.EntityEnums.ActionTypeEnum.Add);

                return new AddOperationResultContract(entity.Id, true, "Added new order!");
            }
            catch (Exception ex)
            {
                // Rethrowing keeps the original exception and stack for the caller.
                await transaction.RollbackAsync();
                throw;
            }
        }
    }
}
