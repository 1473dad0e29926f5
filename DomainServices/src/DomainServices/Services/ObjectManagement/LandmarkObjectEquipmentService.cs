/*
 * Manages the equipment lines of a landmark object. Each line references a special equipment entry
 * by id and stores a supplied quantity and extra info, and every change to the supplied quantity
 * is logged as a history entry. Add, Edit, EditSupply and Delete each write inside a transaction
 * scope from the data context provider and commit it. Only after the commit do they publish a
 * synchronization event and notify clients. EditSupply is the exception: it notifies clients but
 * publishes no synchronization event. Reads build their results by combining repository rows with
 * name and unit data looked up per row from the special equipment service.
 */
using Common.Enums.EntityEnums;

using DomainModel;
using DomainModel.Entitites;
using DomainModel.Entitites.Messages;

using DomainServices.Interfaces.Administration.SpecialEquipments;
using DomainServices.Interfaces.ObjectManagement;
using DomainServices.Interfaces.ObjectManagement.History;

using Dto.ObjectManagement;

using Framework.DataAccess.DataContext;
using Framework.DataAccess.DataContext.Repositories;

using Interfaces.Notifiers;

using Microsoft.EntityFrameworkCore;

using System.Threading.Tasks;

namespace DomainServices.Services.ObjectManagement
{
    public class LandmarkObjectEquipmentService(
        IRepository<LandmarkObjectEquipmentHistory> landmarkObjectEquipmentHistoryRepository,
        IRepository<LandmarkObjectEquipment> landmarkObjectEquipmentRepository,
        IDataContextProvider<DataEntitiesContext> dataContextProvider,
        ISpecialEquipmentService specialEquipmentService,
        ILandmarkObjectSynchronizationSubservice landmarkObjectSynchronizationSubservice,
        ILandmarkObjectEquipmentHistoryService landmarkObjectEquipmentHistoryService,
        IObjectEquipmentClientNotifier objectEquipmentClientNotifier) : ILandmarkObjectEquipmentService
    {
        /// <summary>
        /// Loads the live rows for one object without change tracking. It then makes one
        /// synchronous special equipment lookup per row, after the query has already run.
        /// </summary>
        public async Task<List<LandmarkObjectEquipmentListContract>> GetList(Guid landmarkObjectId)
        {
            var landmarkObjectEquipments = await landmarkObjectEquipmentRepository.GetMany(x => x.LandmarkObjectId == landmarkObjectId && x.DeleteDate == null)
                .AsNoTracking()
                .ToListAsync();

            return [.. landmarkObjectEquipments.Select(q => 
            {
                var se = specialEquipmentService.GetById(q.SpecialEquipmentId);

                return new LandmarkObjectEquipmentListContract()
                {
                    Id = q.Id,
                    Name = se.Name,
                    AdditionalInfo = se.AdditionalInfo,
                    UnitOfMeasure = se.UnitOfMeasure,
                    Supplied = q.Supplied,
                    SpecialEquipmentId = q.SpecialEquipmentId,
                };
            })];
        }

        public async Task<LandmarkObjectEquipmentContract> GetById(Guid landmarkObjectEquipmentId)
        {
            var landmarkObjectEquipment = await landmarkObjectEquipmentRepository.GetSingleByIdAsync(landmarkObjectEquipmentId);
            if (landmarkObjectEquipment == null)
            {
                throw new InvalidOperationException($"Landmark object equipment with id {landmarkObjectEquipmentId} not found");
            }

            var specialEquipment = specialEquipmentService.GetById(landmarkObjectEquipment.SpecialEquipmentId);
            // Loads every history entry of this line, newest change first. The query runs
            // synchronously through ToList.
            var landmarkObjectEquipmentHistories = landmarkObjectEquipmentHistoryRepository.GetMany(x => x.LandmarkObjectEquipmentId == landmarkObjectEquipmentId)
                .AsNoTracking()
                .OrderByDescending(x => x.DateChanged)
                .Select(q => new LandmarkObjectEquipmentHistoryContract()
                {
                    Id = q.Id,
                    DateChanged = q.DateChanged,
                    Note = q.Note,
                    SuppliedValueAfter = q.SuppliedValueAfter,
                    SuppliedValueBefore = q.SuppliedValueBefore,
                })
                .ToList();

            return new LandmarkObjectEquipmentContract()
            {
                Id = landmarkObjectEquipment.Id,
                Name = specialEquipment.Name,
                AdditionalInfo = landmarkObjectEquipment.AdditionalInfo,
                Supplied = landmarkObjectEquipment.Supplied,
                UnitOfMeasure = specialEquipment.UnitOfMeasure,
                History = landmarkObjectEquipmentHistories,
            };
        }

        public async Task<Guid> Add(AddEditLandmarkObjectEquipmentContract contract)
        {
            ArgumentNullException.ThrowIfNull(contract, nameof(contract));

            await using var scope = dataContextProvider.CreateTransactionScope();

            var landmarkObjectEquipment = new LandmarkObjectEquipment
            {
                LandmarkObjectId = contract.LandmarkObjectId,
                SpecialEquipmentId = contract.SpecialEquipmentId,
                Supplied = contract.Supplied,
                AdditionalInfo = contract.AdditionalInfo,
            };

            // When the contract carries an id, the new row uses it; otherwise the id comes from
            // whatever AddAsync assigns.
            if (contract.LandmarkObjectEquipmentId.HasValue)
                landmarkObjectEquipment.Id = contract.LandmarkObjectEquipmentId.Value;

            var id = await landmarkObjectEquipmentRepository.AddAsync(landmarkObjectEquipment);
            // The commit comes before publishing and notifying, so both of those happen only for
            // data that was actually committed.
            await scope.CommitAsync();

            // The id is written back into the contract so that the published create event carries
            // it.
            contract.LandmarkObjectEquipmentId = id;
            // The event timestamp is a fresh UtcNow, not a date read from the stored entity.
            await landmarkObjectSynchronizationSubservice.PublishCreateEquipmentEvent(contract, id, DateTime.UtcNow, landmarkObjectEquipment.SiteId);

            // Clients are notified with ActionType Update even though this is an insert.
            await objectEquipmentClientNotifier.ObjectEquipmentChanged(new ChangeEvents.EquipmentChangedEvent { ObjectId = contract.LandmarkObjectId, ActionType = ActionTypeEnum.Update });

            return id;
        }

        public async Task<bool> Edit(AddEditLandmarkObjectEquipmentContract contract)
        {
            ArgumentNullException.ThrowIfNull(contract, nameof(contract));
            
            await using var scope = dataContextProvider.CreateTransactionScope();

            // The lookup uses the contract's nullable id. A contract without an id matches no row
            // and reaches the not-found exception below.
            var landmarkObjectEquipment = await landmarkObjectEquipmentRepository.GetSingleAsync(x => x.Id == contract.LandmarkObjectEquipmentId);

            if (landmarkObjectEquipment == null)
            {
                throw new InvalidOperationException($"Landmark object equipment with id {contract.LandmarkObjectEquipmentId} not found");
            }

            // A null Supplied is recorded as 0 in the history. For example, a line with no value
            // that is edited to 5 produces a history entry from 0 to 5.
            var suppliedBefore = landmarkObjectEquipment.Supplied ?? 0;
            
            landmarkObjectEquipment.Supplied = contract.Supplied;
            landmarkObjectEquipment.AdditionalInfo = contract.AdditionalInfo;
            // Update only marks the change here. The row and the history entry added below are
            // both saved by the single commit that follows.
            landmarkObjectEquipmentRepository.Update(landmarkObjectEquipment);

            // In this path the history note repeats the new AdditionalInfo and DateChanged is the
            // current time; EditSupply instead takes both from its contract.
            var history = new LandmarkObjectEquipmentHistory()
            {
                DateChanged = DateTime.UtcNow,
                LandmarkObjectEquipmentId = contract.LandmarkObjectEquipmentId!.Value,
                SiteId = landmarkObjectEquipment.SiteId,
                Note = contract.AdditionalInfo,
                SuppliedValueAfter = contract.Supplied,
                SuppliedValueBefore = suppliedBefore,
            };
            
            await landmarkObjectEquipmentHistoryService.AddObjectEquipmentHistory(history);

            await scope.CommitAsync();

            await landmarkObjectSynchronizationSubservice.PublishEditEquipmentEvent(
                contract, landmarkObjectEquipment.Id, DateTime.UtcNow, landmarkObjectEquipment.SiteId);

            await objectEquipmentClientNotifier.ObjectEquipmentChanged(new ChangeEvents.EquipmentChangedEvent
                { ObjectId = contract.LandmarkObjectId, ActionType = ActionTypeEnum.Update });
            
            return true;
        }

        /// <summary>
        /// Changes only the supplied quantity; AdditionalInfo is left as it is. The history date
        /// and note come from the contract, so the entry can carry a date other than now. The
        /// created history entity is returned to the caller.
        /// </summary>
        public async Task<LandmarkObjectEquipmentHistory> EditSupply(AddLandmarkObjectEquipmentHistoryContract contract)
        {
            ArgumentNullException.ThrowIfNull(contract, nameof(contract));

            await using var scope = dataContextProvider.CreateTransactionScope();

            var landmarkObjectEquipment = await landmarkObjectEquipmentRepository.GetSingleAsync(x => x.Id == contract.LandmarkObjectEquipmentId);

            if (landmarkObjectEquipment == null)
            {
                throw new InvalidOperationException($"Landmark object equipment with id {contract.LandmarkObjectEquipmentId} not found");
            }

            // As in Edit, a null previous value is logged as 0.
            var suppliedBefore = landmarkObjectEquipment.Supplied ?? 0;

            landmarkObjectEquipment.Supplied = contract.SuppliedValueAfter;
            await landmarkObjectEquipmentRepository.UpdateAsync(landmarkObjectEquipment);

            var history = new LandmarkObjectEquipmentHistory()
            {
                DateChanged = contract.DateChanged,
                LandmarkObjectEquipmentId = contract.LandmarkObjectEquipmentId,
                SiteId = landmarkObjectEquipment.SiteId,
                Note = contract.Note,
                SuppliedValueAfter = contract.SuppliedValueAfter,
                SuppliedValueBefore = suppliedBefore,
            };

            await landmarkObjectEquipmentHistoryService.AddObjectEquipmentHistory(history);
            await scope.CommitAsync();

            // No synchronization event is published here, only the client notification, addressed
            // to the object that owns the line.
            await objectEquipmentClientNotifier.ObjectEquipmentChanged(new ChangeEvents.EquipmentChangedEvent
                { ObjectId = landmarkObjectEquipment.LandmarkObjectId, ActionType = ActionTypeEnum.Update });

            return history;
        }

        /// <summary>
        /// Soft delete. The row is kept with DeleteDate set, and GetList filters it out by that
        /// column.
        /// </summary>
        public async Task<bool> Delete(Guid landmarkObjectEquipmentId)
        {
            var landmarkObjectEquipment = await landmarkObjectEquipmentRepository.GetSingleAsync(x => x.Id == landmarkObjectEquipmentId);

            if (landmarkObjectEquipment == null)
            {
                throw new InvalidOperationException($"Landmark object equipment with id {landmarkObjectEquipmentId} not found");
            }

            // The row is loaded and its DeleteDate set before the transaction scope is created;
            // only the update and commit run inside the scope.
            landmarkObjectEquipment.DeleteDate = DateTime.UtcNow;

            using var scope = dataContextProvider.CreateTransactionScope();

            await landmarkObjectEquipmentRepository.UpdateAsync(landmarkObjectEquipment);
            await scope.CommitAsync();

            // The event time is a second UtcNow read, so it can differ slightly from the stored
            // DeleteDate.
            await landmarkObjectSynchronizationSubservice.PublishDeleteEquipmentEvent(
                landmarkObjectEquipmentId, DateTime.UtcNow, landmarkObjectEquipment.SiteId);

            await objectEquipmentClientNotifier.ObjectEquipmentChanged(new ChangeEvents.EquipmentChangedEvent
                { ObjectId = landmarkObjectEquipment.LandmarkObjectId, ActionType = ActionTypeEnum.Update });

            return true;
        }
    }
}
