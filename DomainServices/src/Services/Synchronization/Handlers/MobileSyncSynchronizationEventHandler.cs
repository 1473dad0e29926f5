/*
 * Passes mobile data events on to the mobile sync service inside a scope for the event's session,
 * logging and rethrowing any failure. HandleEvent discards the service's result, while
 * ResolveEvent returns the first item of the result tuple and returns false for any other event
 * type.
 */
namespace Services.Synchronization.Handlers;

using System;
using System.Threading.Tasks;

using Common;
using Common.Logging;
using Common.Enums.EntityEnums;

using DomainServices.Interfaces.Synchronization;
using DomainServices.Interfaces.Synchronization.Handlers;
using DomainServices.Contracts.Synchronization.Events;

public class MobileSyncSynchronizationEventHandler : ISynchronizationEventHandler
{
    private readonly ISynchronizationHandlerScopeProvider syncScope;
    private readonly ILogger logger;
    private readonly Services.Mobile.IMobileSyncService messageHandler;

    public MobileSyncSynchronizationEventHandler(
        ISynchronizationHandlerScopeProvider syncScope,
        ILogger logger,
        Services.Mobile.IMobileSyncService messageHandler)
    {
        this.syncScope = syncScope;
        this.logger = logger;
        this.messageHandler = messageHandler;
    }

    public SynchronizationEventCategory EventCategory => SynchronizationEventCategory.MobileSyncEvent;

    /// <summary>
    /// Only MobileSync_DataEvent is acted on, and its raw ContractJson is passed through unparsed;
    /// other event types fall through and do nothing.
    /// </summary>
    public async Task HandleEvent(BaseSynchronizationEvent currentEvent)
    {
        try
        {
            using (this.syncScope.Begin(currentEvent.CurrentSession))
            {
                switch (currentEvent.EventType)
                {
                    case SynchronizationEventType.MobileSync_DataEvent:
                        await this.messageHandler.HandleEvent(currentEvent.ContractJson);
                        break;
                }
            }
        }
        catch (Exception ex)
        {
            // The F format writes the enum's name rather than its number, and the bare throw
            // rethrows the original exception with its stack trace intact.
            this.logger.Error(ex, $"Error handling synchronization event of type {currentEvent.EventType:F}");
            throw;
        }
    }

    public async Task<bool> ResolveEvent(BaseSynchronizationEvent currentEvent)
    {
        try
        {
            using (this.syncScope.Begin(currentEvent.CurrentSession))
            {
                switch (currentEvent.EventType)
                {
                    case SynchronizationEventType.MobileSync_DataEvent:
                        var res = await this.messageHandler.HandleEvent(currentEvent.ContractJson);
                        // The first item of the service's result tuple becomes the resolve
                        // outcome; returning inside the using block still disposes the scope.
                        return res.Item1;
                }
            }
        }
        catch (Exception ex)
        {
            this.logger.Error(ex, $"Error resolving synchronization event of type {currentEvent.EventType:F}");
            throw;
        }

        // Reached only for event types without a case, which count as unresolved.
        return false;
    }
}
