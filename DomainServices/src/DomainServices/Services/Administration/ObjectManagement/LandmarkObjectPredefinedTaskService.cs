/*
 * Manages predefined tasks, which are stored as LandmarkObjectManagerTaskNoteHint rows: it adds,
 * edits, deletes, lists and exports them. Add and Edit pass the contract to the synchronization
 * subservice inside a data-context scope and ask it to publish immediately, so that subservice
 * performs the write. DeleteMany instead works on the repository directly and then publishes a
 * single delete event itself. GetAll and GetEntitesToExport only read through the repository and
 * turn each row into a contract.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using DomainServices.Contracts.Administration.ObjectManagement.PredefinedTask;
using DomainServices.Contracts.Common;
using DomainServices.Contracts.Synchronization.Common;
using DomainServices.Interfaces.Administration.ObjectManagement;
using DomainServices.Interfaces.Synchronization.Administration;
using DomainModel;
using DomainModel.Common.Entities.Abstractions;
using DomainModel.Entitites;
using Framework.DataAccess.DataContext;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.EntityFrameworkCore;

namespace DomainServices.Services.Administration.ObjectManagement
{
    public class LandmarkObjectPredefinedTaskService : ILandmarkObjectPredefinedTaskService
    {
        private readonly IRepository<LandmarkObjectManagerTaskNoteHint> managerTaskNoteHintRepository;
        private readonly ILandmarkObjectPredefinedTaskSynchronizationSubservice synchronizationSubservice;
        private readonly IDataContextProvider<DataEntitiesContext> dataContextProvider;

        public LandmarkObjectPredefinedTaskService(
            IRepository<LandmarkObjectManagerTaskNoteHint> managerTaskNoteHintRepository,
            ILandmarkObjectPredefinedTaskSynchronizationSubservice synchronizationSubservice,
            IDataContextProvider<DataEntitiesContext> dataContextProvider)
        {
            this.managerTaskNoteHintRepository = managerTaskNoteHintRepository;
            this.synchronizationSubservice = synchronizationSubservice;
            this.dataContextProvider = dataContextProvider;
        }

        public async Task<AddOperationResultContract> Add(
            FormPredefinedTaskInputContract addContract,
            SynchronizedEntityCreationParams syncedEntityParams = null)
        {
            // The scope is opened before the subservice call and disposed when the block exits,
            // whether the call returns or throws.
            using (this.dataContextProvider.CreateSharedDataContextScope())
            {
                // A null syncedEntityParams is passed on unchanged; of the entity the subservice
                // returns, only its Id reaches the caller.
                LandmarkObjectManagerTaskNoteHint result = await this.synchronizationSubservice.Add(
                    addContract,
                    new SynchronizationCreationParams(
                        syncedEntityParams: syncedEntityParams,
                        publishImmediately: true));

                return new AddOperationResultContract(id: result.Id);
            }
        }

        public async Task<OperationResultContract> Edit(
            FormPredefinedTaskInputContract data,
            SynchronizedEntityModificationParams syncedEntityParams = null)
        {
            using (this.dataContextProvider.CreateSharedDataContextScope())
            {
                await this.synchronizationSubservice.Update(
                    data,
                    new SynchronizationModificationParams(
                        syncedEntityParams: syncedEntityParams,
                        publishImmediately: true));

                // Success is always reported once Update completes, so a failure can reach the
                // caller only as an exception.
                return new OperationResultContract(success: true);
            }
        }

        public async Task<OperationResultContract> DeleteMany(
            ListIdsContract deleteContract,
            DateTime? dateDeleted = null)
        {
            // Ids with no matching row are skipped, and an empty Ids list loads nothing.
            List<LandmarkObjectManagerTaskNoteHint> predefinedTasks = await this.managerTaskNoteHintRepository.GetMany(
                    x => deleteContract.Ids.Contains(x.Id))
                .ToListAsync();

            // This runs even when nothing was found, in which case DeleteRangeAsync receives an
            // empty list.
            await this.managerTaskNoteHintRepository.DeleteRangeAsync(predefinedTasks);

            // The event is published only if at least one row matched, but it carries the whole
            // deleteContract, so ids that matched nothing are listed too; siteId comes from the
            // first loaded row alone, and dateDeleted falls back to the current UTC time.
            if (predefinedTasks.Any())
            {
                await this.synchronizationSubservice.PublishDeleteEvent(
                    contract: deleteContract,
                    dateDeleted: dateDeleted ?? DateTime.UtcNow,
                    siteId: predefinedTasks.First().SiteId);
            }
            // Success is returned even when no id matched a row.
            return new OperationResultContract(success: true);
        }

        public async Task<List<GetPredefinedTaskContract>> GetAll()
        {
            return await this.managerTaskNoteHintRepository
                .GetAll()
                .OrderBy(x => x.Text)
                .Select(p => new GetPredefinedTaskContract(p))
                .ToListAsync();
        }

        /// <summary>
        /// Exports the tasks whose ids are in entityIds, or every task when no ids are given, in no
        /// specified order.
        /// </summary>
        public async Task<IList<FormPredefinedTaskInputContract>> GetEntitesToExport(List<Guid> entityIds = null)
        {
            var query = managerTaskNoteHintRepository.GetAll();
            // An empty list is treated like null, so it exports every task rather than none.
            if (entityIds != null && entityIds.Any())
            {
                query = query.Where(x => entityIds.Contains(x.Id));
            }

            return await
                query
                .Select(s => new FormPredefinedTaskInputContract(s))
                .ToListAsync();
        }
    }
}
