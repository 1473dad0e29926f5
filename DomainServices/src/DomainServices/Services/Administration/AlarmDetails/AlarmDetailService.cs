/*
 * Provides listing, create, edit, delete and export for alarm details. Reads cast the injected
 * repository to ISyncRepository and sort by Name. Add and Edit go through the synchronization
 * subservice inside a shared data context scope. DeleteMany removes the matching entities directly
 * and then publishes a single delete event.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using DomainModel;
using DomainModel.Entitites;
using DomainServices.Contracts.Administration.AlarmDetails;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Synchronization.Common;
using DomainServices.Interfaces.Administration.AlarmDetails;
using DomainServices.Interfaces.Synchronization.Administration;
using Framework.DataAccess.DataContext;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.EntityFrameworkCore;

namespace DomainServices.Services.Administration.AlarmDetails
{
    public class AlarmDetailService
        : IAlarmDetailService
    {
        private readonly IRepository<AlarmDetail> alarmDetailRepository;
        private readonly IAlarmDetailSynchronizationSubservice synchronizationSubservice;
        private readonly IDataContextProvider<DataEntitiesContext> dataContextProvider;

        public AlarmDetailService(
            IRepository<AlarmDetail> alarmDetailRepository,
            IAlarmDetailSynchronizationSubservice synchronizationSubservice,
            IDataContextProvider<DataEntitiesContext> dataContextProvider)
        {
            this.alarmDetailRepository = alarmDetailRepository;
            this.synchronizationSubservice = synchronizationSubservice;
            this.dataContextProvider = dataContextProvider;
        }

        /// <inheritdoc />
        public List<GetAlarmDetailContract> GetAll()
        {
            // Depends on the injected repository also implementing ISyncRepository; otherwise the
            // explicit cast throws InvalidCastException.
            var query = ((ISyncRepository<AlarmDetail>)this.alarmDetailRepository)
                .GetAll().OrderBy(x => x.Name)
                .Select(a => new GetAlarmDetailContract(a));

            return query.ToList();
        }

        /// <inheritdoc />
        public async Task<AddOperationResultContract> Add(AlarmDetailFormInputContract addContract, SynchronizedEntityCreationParams syncedEntityParams)
        {
            using (this.dataContextProvider.CreateSharedDataContextScope())
            {
                // The created entity comes back from the subservice, and only its Id is returned
                // to the caller.
                var createdEntity = await this.synchronizationSubservice.Add(addContract, new SynchronizationCreationParams(syncedEntityParams, true));

                return new AddOperationResultContract(createdEntity.Id);
            }
        }

        /// <inheritdoc />
        public async Task<OperationResultContract> Edit(AlarmDetailFormInputContract editContract, SynchronizedEntityModificationParams syncedEntityParams)
        {
            using (this.dataContextProvider.CreateSharedDataContextScope())
            {
                await this.synchronizationSubservice.Update(editContract, new SynchronizationModificationParams(syncedEntityParams, true));

                // Returns success whenever Update completes. Errors reach the caller only as
                // exceptions.
                return new OperationResultContract(true);
            }
        }

        /// <inheritdoc />
        public async Task<OperationResultContract> DeleteMany(ListIdsContract deleteContract, DateTime? dateDeleted = null)
        {
            // Ids that match no entity are ignored. The matches are loaded into memory so the site
            // can be taken from them.
            var alarmDetails = ((ISyncRepository<AlarmDetail>)this.alarmDetailRepository).GetMany(e => deleteContract.Ids.Contains(e.Id)).ToList();

            ((ISyncRepository<AlarmDetail>)this.alarmDetailRepository).DeleteRange(alarmDetails);

            // Publishes only if something matched. The event carries the original contract with
            // every requested id, uses the given date or the current UTC time, and takes the site
            // from the first matched entity.
            if (alarmDetails.Any())
            {
                await this.synchronizationSubservice.PublishDeleteEvent(
                    deleteContract,
                    dateDeleted ?? DateTime.UtcNow,
                    alarmDetails.First().SiteId);
            }

            return new OperationResultContract(true);
        }

        /// <summary>
        /// Shared base query for GetUniqueValues and GetEntitesToExport. Callers can add filters
        /// while keeping the Name order.
        /// </summary>
        public IQueryable<AlarmDetail> CreateGetAllQuery()
        {
            return ((ISyncRepository<AlarmDetail>)this.alarmDetailRepository)
                .GetAll().OrderBy(b => b.Name);
        }

        public async Task<IList<UniqueValueContract>> GetUniqueValues()
        {
            // Read without change tracking. Only Id and Name are selected in the query, then each
            // row becomes a contract with a one-element list. For example, Id 5 with Name "A"
            // yields (5, ["A"]).
            var query = CreateGetAllQuery().AsNoTracking();

            var values = await query.Select(x => new
            {
                x.Id,
                x.Name
            }).ToListAsync();

            return values.Select(x => new UniqueValueContract(
                    x.Id,
                    new List<string> { x.Name }))
                .ToList();
        }

        public async Task<IList<AlarmDetailFormInputContract>> GetEntitesToExport(List<Guid> entityIds = null)
        {
            var query = this.CreateGetAllQuery();

            // A null or empty id list exports every alarm detail.
            if (entityIds != null && entityIds.Any())
                query = query.Where(s => entityIds.Contains(s.Id));

            // The constructor call sits in the final projection, which EF Core evaluates on the
            // client after loading the entities.
            return await query.Select(s => new AlarmDetailFormInputContract(s)).ToListAsync();
        }
    }
}
