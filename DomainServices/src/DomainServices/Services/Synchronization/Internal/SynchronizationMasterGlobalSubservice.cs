/*
 * Builds the master's global synchronization events from the generator and saves each one to the
 * master event storage. Events are saved one at a time in the order the generator returns them.
 */
using System.Threading.Tasks;
using DomainServices.Interfaces.Synchronization.Internal;
using DomainServices.Interfaces.Synchronization.Internal.EventsGenerators;
using DomainServices.Interfaces.Synchronization.Internal.Events;

namespace DomainServices.Services.Synchronization.Internal;

public class SynchronizationMasterGlobalSubservice : ISynchronizationMasterGlobalSubservice
{
    readonly ISynchronizationMasterGlobalEventsGenerator synchronizationMasterGlobalEventsGenerator;
    readonly IEventInternalQueueStorage eventInternalQueueStorage;
    readonly IMasterEventStorage eventStorage;

    public SynchronizationMasterGlobalSubservice(ISynchronizationMasterGlobalEventsGenerator synchronizationMasterGlobalEventsGenerator,
        IEventInternalQueueStorage eventInternalQueueStorage, IMasterEventStorage eventStorage)
    {
        this.synchronizationMasterGlobalEventsGenerator = synchronizationMasterGlobalEventsGenerator;
        this.eventStorage = eventStorage;
        this.eventInternalQueueStorage = eventInternalQueueStorage;
    }

    public async Task GenerateGlobalData()
    {

        // The generator is called with null as its argument.
        var events = await synchronizationMasterGlobalEventsGenerator.GenerateEvents(null);
        // If a save throws, the events after it are not saved, while those saved before it stay
        // stored.
        foreach (var item in events)
        {
            await eventStorage.SaveEvent(item);
        }


    }

}
