/*
 * Stores buffered map events in the database through a repository, scoped to the base's MapId.
 * TryApplyEvent converts an event to an entity and adds it. GetEvents reads every buffered event
 * for the map created at or before a given time, and RemoveEvents deletes rows with the same
 * filter, so calling both with one time pairs a read with its delete. Writes hold PerMapSyncRoot;
 * GetEvents does not.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DomainModel.Entitites.Maps;
using DomainServices.Dto.Maps.Events;
using DomainServices.Interfaces.Maps.State.Storage.Persistence.MapEventBuffers;
using DomainServices.Services.Maps.State.Storage.Abstractions;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.EntityFrameworkCore;
using Common.Logging;

namespace DomainServices.Services.Maps.State.Storage.Persistence.MapEventBuffers
{
    // DI registration must be wrapped according to current map since different maps are stored in different dbs
    internal class DatabaseMapEventBufferPersistentStorage : MapDependentStorageBase<DatabaseMapEventBufferPersistentStorage>, IMapEventBufferPersistentStorage
    {

        private readonly IRepository<MapBufferedEventBase> mapBufferedEventRepository;
        private readonly ILogger logger;


        public DatabaseMapEventBufferPersistentStorage(IRepository<MapBufferedEventBase> mapBufferedEventRepository,
                                    ILogger logger)
        {
            this.mapBufferedEventRepository = mapBufferedEventRepository;
            this.logger = logger;

        }

        public bool TryApplyEvent(BufferedEventDto eventDto)
        {
            if (eventDto == null) throw new ArgumentNullException(nameof(eventDto));

            lock (PerMapSyncRoot)
            {
                try
                {
                    // Any exception from the conversion or from Add is caught below, logged with
                    // the event's ToString and reported as false instead of propagating.
                    var entity = eventDto.ToEntity();

                    mapBufferedEventRepository.Add(entity);

                    return true;
                }
                catch (Exception e)
                {
                    logger.Error(e, $"Unable to apply map event. Event details: {eventDto.ToString()}");
                    return false;
                }
                
            }
        }

        public IEnumerable<BufferedEventDto> GetEvents(DateTime commitDateTime)
        {
            // AsNoTracking keeps the entities read here out of the change tracker. AsEnumerable
            // ends the database part of the query, so the BufferedEventDto constructor runs in
            // memory. Events whose DateCreated equals commitDateTime are included, and ToList
            // materializes the result before returning.
            return mapBufferedEventRepository.GetAll()
                .AsNoTracking()
                .Where(e => e.MapId == MapId && e.DateCreated <= commitDateTime)
                .AsEnumerable()
                .Select(e => new BufferedEventDto(e))
                .ToList();
        }

        public void RemoveEvents(DateTime commitDateTime)
        {
            // Deleting methods are used because if zero rows are found EF Core will throw an exception

            lock (PerMapSyncRoot)
            {
                // Same filter as GetEvents. The rows removed are those GetEvents returned for this
                // time, plus any added since with DateCreated at or before it.
                var eventsToDelete = mapBufferedEventRepository.GetMany(e => e.MapId == MapId && e.DateCreated <= commitDateTime).ToList();

                mapBufferedEventRepository.DeleteRange(eventsToDelete);
            }
            
        }


    }


}
