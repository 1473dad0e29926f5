/*
 * Adds, edits, deletes in bulk and exports video stream URL entities. Add and edit are delegated
 * to a synchronization subservice, each inside a shared data-context scope opened for the call.
 * Delete goes straight to the repository, and the subservice then publishes a delete event. Export
 * reads from the repository alone.
 */
using DomainModel;
using DomainModel.Entitites;
using DomainServices.Contracts.Administration.VideoStreamUrls;
using DomainServices.Contracts.Common;
using DomainServices.Interfaces.Administration.Common;
using DomainServices.Interfaces.Administration.VideoStreamUrls;
using DomainServices.Interfaces.Synchronization.Administration;
using Framework.DataAccess.DataContext;
using Framework.DataAccess.DataContext.Repositories;
using DomainServices.Contracts.Synchronization.Common;
using Microsoft.EntityFrameworkCore;

namespace DomainServices.Services.Administration.VideoStreamUrls
{
    internal class VideoStreamUrlService : IVideoStreamUrlService,
        ISynchronizedAdministrativeEntityService<VideoStreamUrlContract, VideoStreamUrlContract, ListIdsContract>,
        IAddableEntityService<VideoStreamUrlContract>,
        IEditableEntityService<VideoStreamUrlContract>
    {
        private readonly Framework.DataAccess.DataContext.Repositories.IRepository<VideoStreamUrl> videoStreamUrlRepository;
        private readonly IVideoStreamUrlSynchronizationSubservice synchronizationSubservice;
        private readonly IDataContextProvider<DataEntitiesContext> dataContextProvider;

        public VideoStreamUrlService(
            Framework.DataAccess.DataContext.Repositories.IRepository<VideoStreamUrl> videoStreamUrlRepository,
            IVideoStreamUrlSynchronizationSubservice synchronizationSubservice,
            IDataContextProvider<DataEntitiesContext> dataContextProvider)
        {
            this.videoStreamUrlRepository = videoStreamUrlRepository;
            this.synchronizationSubservice = synchronizationSubservice;
            this.dataContextProvider = dataContextProvider;
        }

        public async Task<AddOperationResultContract> Add(
            VideoStreamUrlContract addContract,
            SynchronizedEntityCreationParams? syncedEntityParams = null)
        {
            // The shared scope stays open until the method returns and covers the subservice call
            // that saves the entity. The returned id is taken from the entity the subservice hands
            // back.
            using var dataContext = dataContextProvider.CreateSharedDataContextScope();
            var addedEntity = await this.synchronizationSubservice.Add(addContract, new SynchronizationCreationParams(syncedEntityParams, true));
            return new AddOperationResultContract(addedEntity.Id);
        }

        public async Task<OperationResultContract> DeleteMany(ListIdsContract deleteContract, DateTime? dateDeleted = null)
        {
            // Ids with no matching entity are ignored. The query is materialized first, so the
            // deleted entities can still be inspected afterwards.
            var entities = videoStreamUrlRepository.GetMany(e => deleteContract.Ids.Contains(e.Id)).ToList();
            await videoStreamUrlRepository.DeleteRangeAsync(entities);

            // One event covers the whole request and carries the site id of the first entity. No
            // event is sent when nothing matched, yet the result still reports success.
            if (entities.Any())
            {
                // When the caller gives no deletion time, the current UTC time is used.
                await this.synchronizationSubservice.PublishDeleteEvent(deleteContract, dateDeleted ?? DateTime.UtcNow, entities.First().SiteId);
            }

            return new OperationResultContract(true);
        }

        public async Task<OperationResultContract> Edit(
            VideoStreamUrlContract editContract,
            SynchronizedEntityModificationParams? syncedEntityParams = null)
        {
            // As in Add, the scope wraps the subservice update. The result reports success
            // whenever the update does not throw.
            using var dataContext = dataContextProvider.CreateSharedDataContextScope();
            await this.synchronizationSubservice.Update(editContract, new SynchronizationModificationParams(syncedEntityParams, true));
            return new OperationResultContract(true);
        }

        public async Task<IList<VideoStreamUrlContract>> GetEntitesToExport(List<Guid>? entityIds = null)
        {
            // Every stored entity is projected into a contract and loaded asynchronously.
            return await videoStreamUrlRepository
                .GetAll()
                .Select(s => new VideoStreamUrlContract(s))
                .ToListAsync();
        }
    }
}
