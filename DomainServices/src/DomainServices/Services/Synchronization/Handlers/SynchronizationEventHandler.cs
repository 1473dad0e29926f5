/*
 * Handles events of the Synchronization category, which move a client between initial and realtime
 * synchronization for one mission or for global data, set mission access and record client
 * synchronization state. HandleEvent opens a handler scope, lets the base class process the event,
 * then dispatches on the event type to one private method per case. Event types not in the switch
 * get nothing beyond the base call. The end handlers switch back to realtime and, for missions,
 * drop the queue named in the share contract.
 */
using System;
using System.Threading.Tasks;
using Common;
using Common.Enums.EntityEnums;
using DomainServices.Contracts.Synchronization;
using DomainServices.Contracts.Synchronization.Events;
using DomainServices.Contracts.Synchronization.Rabbit;
using DomainServices.Interfaces.Synchronization;
using DomainServices.Interfaces.Synchronization.Handlers;
using DomainServices.Interfaces.Synchronization.Internal;
using DomainServices.Interfaces.Synchronization.Internal.Events;
using DomainServices.Interfaces.Synchronization.Internal.Management;

namespace DomainServices.Services.Synchronization.Handlers;

public class SynchronizationEventHandler : BaseSynchronizationEventHandler, ISynchronizationEventHandler
{
	private readonly ISynchronizationQueueManager synchronizationQueueManager;
	private readonly IEventEmitter eventEmitter;
	private readonly ISynchronizationHandlerScopeProvider synchronizationHandlerScopeProvider;
	private readonly ISynchronizationRabbitProvider synchronizationRabbitProvider;
	private readonly ISynchronizationClientManagementService synchronizationClientManagementService;
	private readonly ISynchronizationMasterService synchronizationMasterService;

	public override SynchronizationEventCategory EventCategory => SynchronizationEventCategory.Synchronization;

	public SynchronizationEventHandler(IEventEmitter eventEmitter,
		ISynchronizationRabbitProvider synchronizationRabbitProvider,
		ISynchronizationMasterService synchronizationMasterService,
		ISynchronizationQueueManager synchronizationQueueManager,
		ISynchronizationClientManagementService synchronizationClientManagementService,
		ISynchronizationHandlerScopeProvider synchronizationHandlerScopeProvider)
	{
		this.eventEmitter = eventEmitter;
		this.synchronizationRabbitProvider = synchronizationRabbitProvider;
		this.synchronizationMasterService = synchronizationMasterService;
		this.synchronizationQueueManager = synchronizationQueueManager;
		this.synchronizationClientManagementService = synchronizationClientManagementService;
		this.synchronizationHandlerScopeProvider = synchronizationHandlerScopeProvider;
	}

	public override async Task HandleEvent(BaseSynchronizationEvent currentEvent)
	{
		// Passing null opens a scope without a session. If a scope is already open, Begin only
		// counts this as a nested use, and the outer scope and its session stay in effect until
		// disposal unwinds.
		using var handlerScope = synchronizationHandlerScopeProvider.Begin(null);
		await base.HandleEvent(currentEvent);

		switch (currentEvent.EventType)
		{
			case SynchronizationEventType.Synchronization_BeginInitialMissionSynchronization:
				await HandleMissionShareBegin(currentEvent);
				break;
			case SynchronizationEventType.Synchronization_EndInitialMissionSynchronization:
				await HandleMissionShareEnd(currentEvent);
				break;
			case SynchronizationEventType.Synchronization_BeginInitialGlobalSynchronization:
				await HandleGlobalShareBegin(currentEvent);
				break;
			case SynchronizationEventType.Synchronization_EndInitialGlobalSynchronization:
				await HandleGlobalShareEnd();
				break;
			case SynchronizationEventType.Synchronization_SetMissionAccess:
				await HandleSetMissionAccess(currentEvent);
				break;
			case SynchronizationEventType.Synchronization_UpdateLastSyncEvents:
				await UpdateLastSyncEvents(currentEvent);
				break;
		}
	}

	/// <summary>
	/// Reads the client state from the event payload and hands it to the master service. The call
	/// is synchronous, so a completed task is returned.
	/// </summary>
	private Task UpdateLastSyncEvents(BaseSynchronizationEvent currentEvent)
	{
		var contract = currentEvent.Contract.ToSpecifiedType<SynchronizationClientStateContract>();
		synchronizationMasterService.UpdateClientSynchronizationState(contract);
		return Task.CompletedTask;
	}

	/// <summary>
	/// Always reports false, so this handler never claims an event as resolved and does no work
	/// here.
	/// </summary>
	public override Task<bool> ResolveEvent(BaseSynchronizationEvent currentEvent) => Task.FromResult(false);

	private QueueMessage<BaseSynchronizationEvent> PrepareMessageToPublish(BaseSynchronizationEvent currentEvent) =>
		new(currentEvent);

	/// <summary>
	/// The event key is used as the mission id, and Key must be set or reading its Value fails.
	/// Initial synchronization for that mission is enabled against the queue named in the contract.
	/// </summary>
	private async Task HandleMissionShareBegin(BaseSynchronizationEvent baseSynchronizationEvent)
	{
		var contract = baseSynchronizationEvent.Contract.ToSpecifiedType<SynchronizationMissionShareContract>();
		await synchronizationClientManagementService.EnableMissionClientInitialSynchronization(baseSynchronizationEvent.Key!.Value, contract.QueueName);
	}

	/// <summary>
	/// The mission is switched to realtime synchronization first. Only then does consumption from
	/// the contract's queue stop, and the queue is deleted after being unsubscribed.
	/// </summary>
	private async Task HandleMissionShareEnd(BaseSynchronizationEvent baseSynchronizationEvent)
	{
		var missionId = baseSynchronizationEvent.Key!.Value;
		var contract = baseSynchronizationEvent.Contract.ToSpecifiedType<SynchronizationMissionShareContract>();
		await synchronizationClientManagementService.EnableMissionClientRealtimeSynchronization(missionId);
		await synchronizationQueueManager.UnSubscribeQueue(contract.QueueName);
		await synchronizationQueueManager.DeleteQueue(contract.QueueName);
	}

	/// <summary>
	/// Realtime global synchronization is turned off before initial global synchronization starts
	/// on the contract's queue, so this handler never enables both global modes at once.
	/// </summary>
	private async Task HandleGlobalShareBegin(BaseSynchronizationEvent baseSynchronizationEvent)
	{
		var contract = baseSynchronizationEvent.Contract.ToSpecifiedType<SynchronizationGlobalShareContract>();
		await synchronizationClientManagementService.DisableRealtimeGlobalSynchronization();
		await synchronizationClientManagementService.EnableInitialGlobalSynchronization(contract.QueueName);
	}

	/// <summary>
	/// Takes no payload and only re-enables the realtime global mode that the begin step disabled.
	/// </summary>
	private async Task HandleGlobalShareEnd()
	{
		await synchronizationClientManagementService.EnableRealtimeGlobalSynchronization();
	}

	/// <summary>
	/// The payload is read as the department-stations mission-access contract and passed on
	/// unchanged.
	/// </summary>
	private async Task HandleSetMissionAccess(BaseSynchronizationEvent baseSynchronizationEvent)
	{
		var contract = baseSynchronizationEvent.Contract.ToSpecifiedType<DomainServices.Contracts.Synchronization.DepartmentStations.SynchronizationSetClientMissionAccessContract>();

		await synchronizationClientManagementService.SetMissionAccess(contract);
	}
}
