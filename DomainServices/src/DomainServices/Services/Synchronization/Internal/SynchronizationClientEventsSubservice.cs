/*
 * Routes a client's synchronization events. Each incoming event goes to the event consumer. A
 * mission event is then also recorded in the refresh request container under the event's Id.
 * Offline and document archive events are emitted through the event emitter to the header
 * exchanges bound for the master. This happens only when the configured role is Client; any other
 * role throws a SynchronizationException. The emit methods return the emitter's success flag, and
 * SynchronizationClientDataSendingSubservice uses that flag to stop sending at the first failure.
 */
using Common.Enums.EntityEnums;
using DomainServices.Contracts.Synchronization.Events;
using DomainServices.Dto.Synchronization.RefreshJobs;
using DomainServices.Exceptions.SynchronizationExceptions;
using DomainServices.Interfaces.Synchronization;
using DomainServices.Interfaces.Synchronization.Internal;
using DomainServices.Interfaces.Synchronization.Internal.Events;
using DomainServices.Interfaces.Synchronization.Internal.Management;
using DomainServices.Interfaces.Synchronization.RefreshJobs;
using DomainServices.Security.Sessions;
using DomainServices.Services.Synchronization.Helpers;
using Newtonsoft.Json;

namespace DomainServices.Services.Synchronization.Internal;

public class SynchronizationClientEventsSubservice : ISynchronizationClientEventsSubservice
{
    private readonly ISynchronizationSettingsService synchronizationSettingsService;
    private readonly ISynchronizationClientStateManager synchronizationClientStateManager;
    private readonly IEventConsumer eventConsumer;
    private readonly IEventEmitter eventEmitter;
    private readonly IUserSessionManager userSessionManager;
    
    /// <summary>
    /// Receives one refresh request for each consumed mission event.
    /// </summary>
    private readonly IMissionEventSynchronizationRefreshRequestContainer missionEventSynchronizationRefreshRequestContainer;


    public SynchronizationClientEventsSubservice(IMissionEventSynchronizationRefreshRequestContainer missionEventSynchronizationRefreshRequestContainer, 
        IUserSessionManager userSessionManager,
        IEventConsumer eventConsumer,
        IEventEmitter eventEmitter,
        ISynchronizationClientStateManager synchronizationClientStateManager,
        IEventInternalQueueStorage eventInternalQueueStorage,
        ISynchronizationSettingsService synchronizationSettingsService)
    {
        this.userSessionManager = userSessionManager;
        this.eventConsumer = eventConsumer;
        this.eventEmitter = eventEmitter;
        this.synchronizationClientStateManager = synchronizationClientStateManager;
        this.synchronizationSettingsService = synchronizationSettingsService;
        this.missionEventSynchronizationRefreshRequestContainer = missionEventSynchronizationRefreshRequestContainer;
    }

        
    /// <summary>
    /// A null event throws ArgumentNullException. A mission event is consumed before its refresh
    /// request is recorded, so a consumer exception leaves no request behind.
    /// </summary>
    public async Task ConsumeEvent(BaseSynchronizationEvent synchronizationEvent)
    {
        if (synchronizationEvent == null)
        {
            throw new ArgumentNullException(nameof(synchronizationEvent));
        }
        if (synchronizationEvent is BaseMissionSynchronizationEvent baseMissionSynchronizationEvent)
        {
            
            await ConsumeMissionEvent(baseMissionSynchronizationEvent);
            ProcessMissionEvent(baseMissionSynchronizationEvent);
            
           
        }
        else
        {
            await eventConsumer.ConsumeEvent(synchronizationEvent);
        }
    }

    /// <summary>
    /// The request wraps the whole event and is keyed by the event's Id. The TryAdd result is
    /// ignored.
    /// </summary>
    private void ProcessMissionEvent(BaseMissionSynchronizationEvent missionSynchronizationEvent)
    {
        missionEventSynchronizationRefreshRequestContainer.TryAdd(missionSynchronizationEvent.Id, new MissionEventSynchronizationRefreshRequestDto(missionSynchronizationEvent));
    }

    /// <summary>
    /// The null check comes before the role check, so a null event throws ArgumentNullException
    /// under any role.
    /// </summary>
    public async Task<bool> EmitOfflineEvent(BaseSynchronizationEvent currentEvent)
    {
        var success = false;
        if (currentEvent is null) throw new ArgumentNullException(nameof(currentEvent));

        var role = synchronizationSettingsService.GetSynchronizationRole();
        if (role != SynchronizationRoleEnum.Client)
            throw new SynchronizationException("Emitting offline event possible only on client");
        var exchangeName = SynchronizationNamingHelper.GetToMasterHeaderExchangeName();
        // The event's own headers are forwarded to the header exchange. The three boolean
        // arguments are fixed and match those used for document archive events.
        success = await eventEmitter.EmitEvent(currentEvent, exchangeName, false, true, false,
            currentEvent.Headers);
        return success;
    }

    /// <summary>
    /// Follows the same flow as EmitOfflineEvent but targets the document-archive exchange toward
    /// the master.
    /// </summary>
    public async Task<bool> EmitDocumentArchiveEvent(BaseDocumentArchiveSynchronizationEvent currentEvent)
    {
        var success = false;

        var role = synchronizationSettingsService.GetSynchronizationRole();
        if (role != SynchronizationRoleEnum.Client)
            throw new SynchronizationException("Emitting offline event possible only on client");
        var exchangeName = SynchronizationNamingHelper.GetDocsToMasterHeaderExchangeName();
        success = await eventEmitter.EmitEvent(currentEvent, exchangeName, false, true, false,
            currentEvent.Headers);

        return success;
    }

    /// <summary>
    /// Passes the event straight to the same consumer as non-mission events. The mission branch in
    /// ConsumeEvent differs only by adding the refresh request.
    /// </summary>
    private async Task ConsumeMissionEvent(BaseMissionSynchronizationEvent baseMissionSynchronizationEvent)
    {
        await eventConsumer.ConsumeEvent(baseMissionSynchronizationEvent);
    }

    
}
