/*
 * Handles synchronization events on the master and trims the master events table. ResolveEvent
 * runs one event at a time behind a static semaphore, resolves it, and emits it again if neither
 * its category nor its type is on the unresolvable lists. Failures there are logged and returned
 * as false instead of thrown. CleanMasterEvents runs three capped DELETE statements in one
 * transaction and rethrows any failure to the caller.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using DomainServices.Contracts.Synchronization.Events;
using DomainServices.Exceptions.SynchronizationExceptions;
using DomainServices.Interfaces.Synchronization.Internal;
using DomainServices.Interfaces.Synchronization.Internal.Events;
using DomainServices.Services.Synchronization.Helpers;
using Common.Logging;
using Framework.DataAccess.DataContext;
using DomainModel;
using Microsoft.EntityFrameworkCore;
using System.Runtime.ExceptionServices;

namespace DomainServices.Services.Synchronization.Internal;

public class SynchronizationMasterEventsSubservice : ISynchronizationMasterEventsSubservice
{
    /// <summary>
    /// Static with one slot, so ResolveEvent calls from all instances in the process run one after
    /// another.
    /// </summary>
    private static readonly SemaphoreSlim semaphoreSlim = new SemaphoreSlim(1, 1);

    private readonly ISynchronizationEventsSubservice synchronizationEventsSubservice;
    private readonly IDataContextProvider<DomainModel.DataEntitiesContext> dataContextProvider;
    private readonly IEventResolver eventResolver;
    private readonly ILogger logger;

    public SynchronizationMasterEventsSubservice(IDataContextProvider<DomainModel.DataEntitiesContext> dataContextProvider, ILogger logger,
        IEventResolver eventResolver, ISynchronizationEventsSubservice synchronizationEventsSubservice)
    {
        this.dataContextProvider = dataContextProvider;
        this.logger = logger;
        this.eventResolver = eventResolver;
        this.synchronizationEventsSubservice = synchronizationEventsSubservice;
    }


    public async Task<bool> ResolveEvent(BaseSynchronizationEvent item)
    {
        try
        {
            await semaphoreSlim.WaitAsync();

            bool result = await eventResolver.ResolveEvent(item);

            if (ShouldResolveEvent(item))
            {
                // The publish date is set in UTC just before the event is emitted again, so the
                // emitted copy carries the time of re-emission.
                item.PublishDate = DateTime.UtcNow;
                await synchronizationEventsSubservice.EmitEvent(item, false, true);
            }
            return true;
        }
        catch (Exception ex)
        {
            // The event is serialized to JSON into the logged exception, and returning false tells
            // the caller the event was not handled.
            logger.Error(new SynchronizationException("Error on resolving event: " + item.ToJson(), ex));
            return false;
        }
        finally
        {
            semaphoreSlim.Release();
        }

    }

    /// <summary>
    /// True only when the event's category and its type are both absent from the unresolvable
    /// lists.
    /// </summary>
    private static bool ShouldResolveEvent(BaseSynchronizationEvent synchronizationEvent)
    {
        return !(SynchronizationEventHelper.UnresolvableEventCategories.Contains(synchronizationEvent.EventCategory)
                 || SynchronizationEventHelper.UnresolvableEventTypes.Contains(synchronizationEvent.EventType));
    }


    public async Task CleanMasterEvents(int batchSize)
    {

        // Each of the three DELETEs is capped at batchSize, so one call removes at most three
        // times batchSize rows; batchSize 1000 allows up to 3000. The first removes events whose
        // mission no longer appears in any client mission. The second removes events without a
        // mission that were published before the earliest client LastPublishedGlobalEventDate;
        // with no clients, COALESCE falls back to the current time. The third removes events older
        // than the earliest LastPublishedDate among the clients on their mission; a null MissionId
        // matches no row there.
        var sqlCommand = $@"DELETE TOP ({batchSize})
                                  FROM SynchronizationMasterEvents
                                  WHERE MissionId is Not Null 
                                        And MissionId not in(Select Distinct MissionId 
                                                             From SynchronizationMasterClientMissions);
                                 
                                    --  
                                  DELETE TOP ({batchSize})
                                  FROM SynchronizationMasterEvents
                                  WHERE MissionId IS NULL
                                      AND PublishDate < (SELECT COALESCE(MIN(LastPublishedGlobalEventDate), GETDATE()) 
                                                          FROM SynchronizationMasterClients);
                                    --
                                 WITH MinLastPublishedDate AS (  
                                 SELECT MissionId, MIN(LastPublishedDate) AS MinLastPublishedDate    FROM SynchronizationMasterClientMissions  
                                 GROUP BY MissionId)

                                 DELETE TOP({batchSize}) 
                                 FROM SynchronizationMasterEvents
                                 WHERE PublishDate < (SELECT MinLastPublishedDate 
                                                      FROM MinLastPublishedDate 
                                                      WHERE MinLastPublishedDate.MissionId = SynchronizationMasterEvents.MissionId )";

        await using DataEntitiesContext dataEntitiesContext = dataContextProvider.Get();
        Exception exceptionHolder = null;
        try
        {
            // The transaction is committed after the deletes; on error it is rolled back.
            await using var trx = await dataEntitiesContext.Database.BeginTransactionAsync();
            try
            {
                // All three statements go to the database as a single batch inside the
                // transaction.
                var numberOfDeletedRows = await dataEntitiesContext.Database.ExecuteSqlRawAsync(sqlCommand);
                await trx.CommitAsync();
                logger.Info($"Cleaning service for SynchronizationMasterEvent table successful. In total {numberOfDeletedRows} rows affected.");
            }
            catch (Exception ex)
            {
                exceptionHolder = ex;
                await trx.RollbackAsync();
                throw new Exception("Error cleaning SynchronizationMasterEvents", exceptionHolder);
            }
        }
        catch (Exception ex)
        {
            // Also catches failures from BeginTransactionAsync and the wrapped exception thrown
            // after a rollback, and keeps them until the context is set up to be disposed.
            exceptionHolder = ex;
        }
        if (exceptionHolder != null)
            ExceptionDispatchInfo.Capture(exceptionHolder).Throw();
    }

}
