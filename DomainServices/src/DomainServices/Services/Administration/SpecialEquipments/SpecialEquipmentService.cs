/*
 * Manages special equipment records. Add and Edit hand the input contract to a synchronization
 * subservice inside a shared data context scope, then send an admin equipment change event
 * carrying the affected id. DeleteMany works on the repository directly, then publishes one
 * synchronization delete event and sends one change event per deleted entity. The read methods
 * query the repository directly and map entities into contracts.
 */
using Common.Enums.EntityEnums;
using DomainModel;
using DomainModel.Entitites;
using DomainServices.Contracts.Administration.SpecialEquipments;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Synchronization.Common;
using DomainServices.Interfaces.Administration.SpecialEquipments;
using DomainServices.Interfaces.Synchronization.Administration;
using Framework.DataAccess.DataContext;
using Framework.DataAccess.DataContext.Repositories;
using Interfaces.Notifiers;
using Microsoft.EntityFrameworkCore;

namespace DomainServices.Services.Administration.SpecialEquipments
{
    public class SpecialEquipmentService : ISpecialEquipmentService
    {
        private readonly IRepository<SpecialEquipment> specialEquipmentRepository;
        private readonly ISpecialEquipmentSynchronizationSubservice synchronizationSubservice;
        private readonly IDataContextProvider<DataEntitiesContext> dataContextProvider;
        private readonly IMissionEquipmentClientNotifier missionEquipmentClientNotifier;
        private readonly IAdminEquipmentClientNotifier adminEquipmentClientNotifier;

        public SpecialEquipmentService(
            IAdminEquipmentClientNotifier adminEquipmentClientNotifier,
            IMissionEquipmentClientNotifier missionEquipmentClientNotifier,
            IRepository<SpecialEquipment> specialEquipmentRepository,
            ISpecialEquipmentSynchronizationSubservice synchronizationSubservice,
            IDataContextProvider<DataEntitiesContext> dataContextProvider)
        {
            this.specialEquipmentRepository = specialEquipmentRepository;
            this.synchronizationSubservice = synchronizationSubservice;
            this.dataContextProvider = dataContextProvider;
            this.missionEquipmentClientNotifier = missionEquipmentClientNotifier;
            this.adminEquipmentClientNotifier = adminEquipmentClientNotifier;
        }

        public async Task<AddOperationResultContract> Add(SpecialEquipmentFormInputContract contract, SynchronizedEntityCreationParams syncedEntityParams = null)
        {
            // The shared scope spans both the synchronized add and the notification that follows,
            // so the returned id is read within that scope.
            using (dataContextProvider.CreateSharedDataContextScope())
            {
                // syncedEntityParams may be null, which is the default; it is passed on unchanged,
                // wrapped with the flag value true.
                var equipment = await synchronizationSubservice.Add(contract, new SynchronizationCreationParams(syncedEntityParams, true));
                var id = equipment.Id;
                await adminEquipmentClientNotifier.AdminEquipmentChanged(new ChangeEvents.EquipmentChangedEvent { ActionType = ActionTypeEnum.Add, ObjectId = id});
                return new AddOperationResultContract(id);
            }
        }

        public async Task<OperationResultContract> DeleteMany(ListIdsContract deleteContract, DateTime? dateDeleted = null)
        {
            // The list is materialized before deletion so it can still drive the event and
            // notifications afterwards. Ids with no matching entity are skipped without error.
            var specialEquipments = specialEquipmentRepository.GetMany(e => deleteContract.Ids.Contains(e.Id)).ToList();
            await specialEquipmentRepository.DeleteRangeAsync(specialEquipments);
            // If no id matched, nothing is published or notified, yet the method still reports
            // success.
            if (specialEquipments.Any())
            {
                // The event gets the whole incoming contract, including unmatched ids, and the
                // site of the first loaded entity stands for the entire batch. Example: ids A, B
                // and C with only A and B stored deletes two entities, publishes one event listing
                // all three ids and sends two notifications. A missing date becomes the current
                // UTC time.
                await synchronizationSubservice.PublishDeleteEvent(deleteContract,dateDeleted ?? DateTime.UtcNow, specialEquipments.First().SiteId);
                foreach (var equipment in specialEquipments)
                {
                    await adminEquipmentClientNotifier.AdminEquipmentChanged(new ChangeEvents.EquipmentChangedEvent { ActionType = ActionTypeEnum.Delete, ObjectId = equipment.Id });
                }
            }
            
            return new OperationResultContract(true);
        }

        public async Task<OperationResultContract> Edit(SpecialEquipmentFormInputContract editContract, SynchronizedEntityModificationParams syncedEntityParams = null)
        {
            using (dataContextProvider.CreateSharedDataContextScope())
            {
                // The change event uses the id from the subservice's result rather than the input
                // contract.
                var res = await synchronizationSubservice.Update(editContract, new SynchronizationModificationParams(syncedEntityParams, true));
                await adminEquipmentClientNotifier.AdminEquipmentChanged(new ChangeEvents.EquipmentChangedEvent { ActionType = ActionTypeEnum.Update, ObjectId = res.Id });
                return new OperationResultContract(true);
            }
        }

        public List<GetSpecialEquipmentContract> GetAll()
        {
            // Results are sorted by name before each entity is mapped into a contract.
            return specialEquipmentRepository.GetAll()
                .OrderBy(x => x.Name)
                .Select(p => new GetSpecialEquipmentContract(p))
                .ToList();
        }

        public GetSpecialEquipmentContract GetById(Guid id)
        {
            var equipment = specialEquipmentRepository.GetSingleById(id);

            return new GetSpecialEquipmentContract(equipment);
        }
        public bool Any(Guid id)
        {
            return specialEquipmentRepository.Any(x => x.Id == id);
        }

        /// <summary>
        /// When several entities share the name, the first one found supplies the id; when none
        /// match, null is returned.
        /// </summary>
        public async Task<Guid?> GetIdByNameAsync(string name)
        {
            var entity = await specialEquipmentRepository.GetFirstOrDefaultAsync(u => u.Name == name);
            return entity?.Id;
        }

        public async Task<IList<UniqueValueContract>> GetUniqueValues()
        {
            // The query is read-only, so the loaded rows are not tracked by the context.
            var query = specialEquipmentRepository.GetAll()
                .AsNoTracking();

            // Only Id and Name are selected from the store; each row is then wrapped in memory as
            // a single-value list keyed by its id.
            return (await query
                .Select(x => new { x.Id, x.Name })
                .ToListAsync())
                .Select(x => new UniqueValueContract(x.Id, new List<string> { x.Name }))
                .ToList();
        }

        public async Task<IList<SpecialEquipmentFormInputContract>> GetEntitesToExport(List<Guid> entityIds = null)
        {
            var query = specialEquipmentRepository.GetAll();

            // A null or empty id list exports every entity, while a non-empty one limits the
            // export to those ids.
            if (entityIds != null && entityIds.Any())
                query = query.Where(s => entityIds.Contains(s.Id));

            return await query.Select(s => new SpecialEquipmentFormInputContract(s)).ToListAsync();
        }
    }
}
