/*
 * Supplies the client-side event store by giving BaseEventStorage its two injected repositories,
 * one for synchronization client events and one for sent document archive events, through the
 * GetRepository and GetDocumentArchiveEventRepository overrides.
 */
using DomainModel.Entitites;
using DomainServices.Interfaces.Synchronization.Internal.Events;
using Framework.DataAccess.DataContext.Repositories;

namespace DomainServices.Services.Synchronization.Internal.Events
{
    public class ClientEventStorage : BaseEventStorage<SynchronizationClientEvent>, IClientEventStorage
    {
        private readonly IRepository< SynchronizationClientEvent> _eventsRepository;
        private readonly IRepository<SentDocumentArchiveSynchronizationEvent> _fileEventsRepository;

        public ClientEventStorage(IRepository<SynchronizationClientEvent> eventsRepository, IRepository<SentDocumentArchiveSynchronizationEvent> fileEventsRepository) {
            _eventsRepository = eventsRepository;
            _fileEventsRepository = fileEventsRepository;
        }

        /// <summary>
        /// Always reports false, so any applied-event check run against this storage, such as the
        /// ones in EventConsumer and EventResolver when they are given it, never skips an event.
        /// </summary>
        public override Task<bool> CheckIfEventWasApplied(Guid eventId) {
            return Task.FromResult(false);
        }

        protected override IRepository<SentDocumentArchiveSynchronizationEvent> GetDocumentArchiveEventRepository() {
            return _fileEventsRepository;
        }

        protected override IRepository<SynchronizationClientEvent> GetRepository() {
            return _eventsRepository;
        }
    }
}
