/*
 * Manages communication device records. Adds and edits are handed to the synchronization
 * subservice inside a shared data-context scope, with a true flag and any synchronized-entity
 * params, so this service does no writes of its own for them. Deletes load the matching rows,
 * remove them through the repository and then publish a single delete event. Reads project
 * entities into contracts for listing, uniqueness checks and export.
 */
using DomainModel;
using DomainModel.Entitites;
using DomainServices.Contracts.Administration.CommunicationDevices;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Synchronization.Common;
using DomainServices.Interfaces.Administration.CommunicationDevices;
using DomainServices.Interfaces.Synchronization.Administration;
using Framework.DataAccess.DataContext;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.EntityFrameworkCore;

namespace DomainServices.Services.Administration.CommunicationDevices
{
    public class CommunicationDeviceService : ICommunicationDeviceService
    {
        private readonly IRepository<CommunicationDevice> communicationDeviceRepository;
        private readonly ICommunicationDeviceSynchronizationSubservice synchronizationSubservice;
        private readonly IDataContextProvider<DataEntitiesContext> dataContextProvider;

        public CommunicationDeviceService(
            IRepository<CommunicationDevice> communicationDeviceRepository,
            ICommunicationDeviceSynchronizationSubservice synchronizationSubservice,
            IDataContextProvider<DataEntitiesContext> dataContextProvider)
        {
            this.communicationDeviceRepository = communicationDeviceRepository;
            this.synchronizationSubservice = synchronizationSubservice;
            this.dataContextProvider = dataContextProvider;
        }
        public async Task<AddOperationResultContract> Add(
            CommunicationDeviceFormInputContract addContract,
            SynchronizedEntityCreationParams syncedEntityParams = null)
        {
            // The subservice call runs inside this shared data-context scope, which is disposed
            // when the result is returned.
            using (this.dataContextProvider.CreateSharedDataContextScope())
            {
                var convertedContract = await this.synchronizationSubservice.Add(addContract, new SynchronizationCreationParams(
                    syncedEntityParams, true));
                // Only the Id of the converted contract reaches the caller.
                return new AddOperationResultContract(convertedContract.Id);
            }
        }

        public async Task<OperationResultContract> Edit(
            CommunicationDeviceFormInputContract editContract,
            SynchronizedEntityModificationParams syncedEntityParams = null)
        {
            using (this.dataContextProvider.CreateSharedDataContextScope())
            {
                await this.synchronizationSubservice.Update(editContract, new SynchronizationModificationParams(syncedEntityParams, true));
                // Always reports success, so a failed update shows up only as an exception from
                // the subservice.
                return new OperationResultContract(true);
            }
        }

        public async Task<OperationResultContract> DeleteMany(
            ListIdsContract deleteContract,
            DateTime? dateDeleted = null)
        {
            // Ids with no matching row are skipped, and an id listed twice still matches one row.
            var devices = await this.communicationDeviceRepository
                .GetMany(a => deleteContract.Ids.Contains(a.Id))
                .ToListAsync();

            await this.communicationDeviceRepository.DeleteRangeAsync(devices);

            // When no id matched, no event is published. The event carries the caller's full id
            // list, not just the ids found, plus only the first device's SiteId. If no date is
            // given, the current UTC time is used.
            if (devices.Any())
            {
                await this.synchronizationSubservice.PublishDeleteEvent(
                    deleteContract,
                    dateDeleted ?? DateTime.UtcNow,
                    devices.First().SiteId);
            }

            // Success is returned even when nothing was deleted.
            return new OperationResultContract(true);
        }

        public async Task<List<CommunicationDeviceContract>> GetAll()
        {
            return await this.communicationDeviceRepository
                .GetAll()
                .OrderBy(x => x.MonitoringId)
                .Select(x => new CommunicationDeviceContract
                {
                    Id = x.Id,
                    OPTA = x.OPTA,
                    MonitoringId = x.MonitoringId,
                    Description = x.Description
                })
                .ToListAsync();
        }
        /// <summary>
        /// Passing the record's own Id as excludeId lets an edit keep its current monitoring id.
        /// With a null excludeId every row counts, because a Guid Id never equals null.
        /// </summary>
        public async Task<bool> IsExistingMonitoringId(string monitoringId, Guid? excludeId)
        {
            return await this.communicationDeviceRepository
                .AnyAsync(f => f.MonitoringId == monitoringId && f.Id != excludeId);
        }
        public async Task<IList<UniqueValueContract>> GetUniqueValues()
        {
            var result = await this.communicationDeviceRepository
                .GetAll()
                .AsNoTracking()
                .Select(x => new
                {
                    Id = x.Id,
                    MonitoringId = x.MonitoringId
                })
                .ToListAsync();

            // The rows are loaded first, and each is then wrapped in memory with its MonitoringId
            // as the only value in the list.
            return result
                .Select(x => new UniqueValueContract(x.Id, new List<string> { x.MonitoringId }))
                .ToList();
        }

        public async Task<IList<CommunicationDeviceFormInputContract>> GetEntitesToExport(List<Guid> entityIds = null)
        {
            var query = communicationDeviceRepository.GetAll();
            // A null or empty id list exports every device; otherwise only the listed ids are
            // exported.
            if (entityIds != null && entityIds.Any())
                query = query.Where(s => entityIds.Contains(s.Id));

            // The contract is built from the whole entity in the final projection.
            return await query.Select(s => new CommunicationDeviceFormInputContract(s)).ToListAsync();
        }
    }
}
