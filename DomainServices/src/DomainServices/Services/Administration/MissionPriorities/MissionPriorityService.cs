/*
 * Manages mission priority records. Add and edit go through the synchronization subservice inside
 * a shared data context scope, while lookups, deletes and exports query the repository directly.
 * Name-ordered queries from CreateGetAllQuery feed the unique-value list and the export
 * projection. Deletion removes the matching rows and, when any matched, publishes a delete event
 * tagged with the site of the first matched record.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using DomainModel;
using DomainModel.Entitites;
using DomainServices.Contracts.Administration.MissionPriorities;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Synchronization.Common;
using DomainServices.Interfaces.Administration.MissionPriorities;
using DomainServices.Interfaces.Synchronization.Administration;
using Framework.DataAccess.DataContext;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.EntityFrameworkCore;

namespace DomainServices.Services.Administration.MissionPriorities
{
    public class MissionPriorityService : IMissionPriorityService
    {
        private readonly IRepository<MissionPriority> missionPriorityRepository;
        private readonly IMissionPrioritySynchronizationSubservice synchronizationSubservice;
        private readonly IDataContextProvider<DataEntitiesContext> dataContextProvider;

        public MissionPriorityService(
            IRepository<MissionPriority> missionPriorityRepository,
            IMissionPrioritySynchronizationSubservice synchronizationSubservice,
            IDataContextProvider<DataEntitiesContext> dataContextProvider)
        {
            this.missionPriorityRepository = missionPriorityRepository;
            this.synchronizationSubservice = synchronizationSubservice;
            this.dataContextProvider = dataContextProvider;
        }

        public async Task<AddOperationResultContract> Add(MissionPriorityFormInputContract addContract, SynchronizedEntityCreationParams syncedEntityParams = null)
        {
            // The shared scope is a using declaration, so it stays open until the method returns
            // and the synchronization add runs while it is active.
            using var scope = dataContextProvider.CreateSharedDataContextScope();

            var mpCreated = await synchronizationSubservice.Add(addContract, new SynchronizationCreationParams(syncedEntityParams, true));

            // The result always reports success with the created entity's id and an empty message;
            // any exception from the subservice propagates to the caller instead.
            return new AddOperationResultContract(mpCreated.Id, true, "");
        }

        public bool Any(Guid id)
        {
            return missionPriorityRepository.Any(x => x.Id == id);
        }

        public MissionPriority Get(string PriorityName)
        {
            IQueryable<MissionPriority> missionpri = missionPriorityRepository.GetAll();

            // A null or empty name applies no filter, so the first record of the unordered set is
            // returned. A name with no match yields null.
            if (!string.IsNullOrEmpty(PriorityName))
            {
                missionpri = missionpri.Where(m => m.Name == PriorityName);
            }

            return missionpri.FirstOrDefault();
        }

        public async Task<Guid?> GetIdByNameAsync(string name)
        {
            // Returns null instead of throwing when no priority has exactly this name.
            var priority = await missionPriorityRepository.GetFirstOrDefaultAsync(u => u.Name == name);
            return priority?.Id;
        }

        public async Task<OperationResultContract> DeleteMany(ListIdsContract deleteContract, DateTime? dateDeleted = null)
        {
            // Requested ids that match no record are ignored.
            var prioritiesToRemove = missionPriorityRepository.GetMany(e => deleteContract.Ids.Contains(e.Id));
            await missionPriorityRepository.DeleteRangeAsync(prioritiesToRemove);

            // The event is sent only if at least one record matched. It carries the full requested
            // id list with a single SiteId taken from the first match. dateDeleted falls back to
            // the current UTC time.
            if (prioritiesToRemove.Any())
                await synchronizationSubservice.PublishDeleteEvent(deleteContract, dateDeleted ?? DateTime.UtcNow, prioritiesToRemove.First().SiteId);

            return new OperationResultContract(true, "");
        }

        public async Task<OperationResultContract> Edit(MissionPriorityFormInputContract editContract, SynchronizedEntityModificationParams syncedEntityParams = null)
        {
            // Same scope pattern as Add. Success is reported unconditionally once the subservice
            // update returns.
            using var scope = dataContextProvider.CreateSharedDataContextScope();

            await synchronizationSubservice.Update(editContract, new SynchronizationModificationParams(syncedEntityParams, true));

            return new OperationResultContract(true, "");
        }

        public GridDataContract GetAllDataForGrid()
        {
            // All records are loaded into memory, sorted by name, before being wrapped for the
            // grid.
            var missionpri = missionPriorityRepository.GetAll().OrderBy(x => x.Name).ToList();

            var gridData = new GridDataContract(missionpri);

            return gridData;
        }

        public IQueryable<MissionPriority> CreateGetAllQuery()
        {
            // Returns a query that has not run yet, sorted by name, so callers can filter or
            // project it further before it runs.
            return missionPriorityRepository.GetAll().OrderBy(b => b.Name);
        }

        public async Task<IList<UniqueValueContract>> GetUniqueValues()
        {
            // No tracking is needed because the results are only read. Only Id and Name are
            // fetched, and each name is wrapped in a one-element list.
            var query = CreateGetAllQuery().AsNoTracking();

            var entities = await query.Select(x => new { x.Id, x.Name })
                                      .ToListAsync();

            var uniqueValueContractEntities = entities.Select(x => new UniqueValueContract(x.Id, new List<string>() { x.Name })).ToList();

            return uniqueValueContractEntities;
        }

        public async Task<IList<MissionPriorityFormInputContract>> GetEntitesToExport(List<Guid> entityIds = null)
        {
            IQueryable<MissionPriority> query = this.CreateGetAllQuery();

            // A null or empty list exports every record. Otherwise only the listed ids are
            // exported, still in name order.
            if (entityIds != null && entityIds.Any())
                query = query.Where(s => entityIds.Contains(s.Id));

            var MissionPriorities = await query.Select(s => new MissionPriorityFormInputContract(s)).ToListAsync();

            return MissionPriorities;
        }
    }
}
