/*
 * Sends stored offline events to the master in publish-date order. It gathers mission and global
 * events from the client event storage, emits them one at a time until an emit reports failure,
 * and then clears only the emitted events from storage. A static one-slot semaphore lets only one
 * pass run at a time across all instances, and the static pending list is emptied at the end of
 * each pass that completes.
 */
using DomainServices.Contracts.Synchronization.Events;
using DomainServices.Exceptions.SynchronizationExceptions;
using DomainServices.Interfaces.Synchronization.Internal;
using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Linq;
using DomainServices.Interfaces.Synchronization.Internal.Events;
using System.Threading;
using System.Threading.Tasks;

namespace DomainServices.Services.Synchronization.Internal;

public class SynchronizationClientDataSendingSubservice : ISynchronizationClientDataSendingSubservice
{
    /// <summary>
    /// Static and sized one, so only one EmitOfflineData runs at a time in the process, whichever
    /// instance calls it.
    /// </summary>
    static SemaphoreSlim semaphoreSlim = new SemaphoreSlim(1,1);
    /// <summary>
    /// Static, so the pending list is shared by all instances. It is guarded only by the semaphore
    /// above.
    /// </summary>
    static List<BaseSynchronizationEvent> eventsToSend = new List<BaseSynchronizationEvent>();
    private readonly ISynchronizationClientEventsSubservice synchronizationClientEventsSubservice;
    private readonly IClientEventStorage clientEventStorage;



    public SynchronizationClientDataSendingSubservice(ISynchronizationClientEventsSubservice synchronizationClientEventsSubservice, IClientEventStorage clientEventStorage)
    {
        this.synchronizationClientEventsSubservice = synchronizationClientEventsSubservice;
        this.clientEventStorage = clientEventStorage;
    }

    public async Task<bool> EmitOfflineData()
    {
        try
        {
            await semaphoreSlim.WaitAsync();
            // Mission events come grouped per mission and are flattened into one sequence.
            var missionEvents = (await clientEventStorage.GetAllMissionEvents()).SelectMany(a => a.Value);
            
            var globalEvents = await clientEventStorage.GetGlobalEvents();

            var offlineEvents = missionEvents.Union(globalEvents);
            
            // The pending list is empty here unless an earlier pass threw before clearing it. The
            // Id filter then stops those leftover events from being added twice.
            var orderedOfflineEvents = offlineEvents.Where(a=>!eventsToSend.Select(b => b.Id).Contains(a.Id)).ToList();
            
            eventsToSend.AddRange(orderedOfflineEvents);
            eventsToSend = eventsToSend.OrderBy(a => a.PublishDate).ToList();
            
            var sentEvents = new List<BaseSynchronizationEvent>();
            foreach (var item in eventsToSend)
            {
                
                // Sending stops at the first failed emit, so no later event goes out ahead of an
                // earlier one. Example: for ordered [e1,e2,e3], if e2 fails only e1 is cleared,
                // and e2 and e3 stay in storage for the next pass.
                if (!await synchronizationClientEventsSubservice.EmitOfflineEvent(item))
                {
                    break;
                }
                sentEvents.Add(item);
            }

            eventsToSend.Clear();
            if(sentEvents.Any())
                await clientEventStorage.ClearEvents(sentEvents.Select(e => e.Id));
            // True is returned even when an emit failed part way. A partial send shows only in
            // what remains in storage.
            return true;
        }
        catch(Exception ex)
        {
            // Any failure, including one from the storage, is wrapped in a
            // SynchronizationException. The finally block still releases the semaphore.
            throw new SynchronizationException("Error during sending offline events", ex);
        }
        finally
        {
            semaphoreSlim.Release();
        }
    }
}
