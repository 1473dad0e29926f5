/*
 * Picks the handler for an incoming synchronization event from two category-keyed factory
 * delegates, one for mission handlers and one for general handlers. Mission events try the mission
 * factory first and fall back to the general one. A missing handler ends in an exception rather
 * than a null result.
 */
using System;
using Common.Enums.EntityEnums;
using DomainServices.Contracts.Synchronization.Events;
using DomainServices.Exceptions.SynchronizationExceptions;
using DomainServices.Interfaces.Synchronization.Handlers;

namespace DomainServices.Services.Synchronization.Handlers;

public class SynchronizationEventHandlerMatcher : ISynchronizationEventHandlerMatcher
{
	private readonly Func<SynchronizationEventCategory, IMissionSynchronizationEventHandler> missionSynchronizationEventHandlerProvider;
	private readonly Func<SynchronizationEventCategory, ISynchronizationEventHandler> synchronizationEventHandlerProvider;

	public SynchronizationEventHandlerMatcher(Func<SynchronizationEventCategory, IMissionSynchronizationEventHandler> missionSynchronizationEventHandlerProvider,
		Func<SynchronizationEventCategory, ISynchronizationEventHandler> synchronizationEventHandlerProvider)
	{
		this.missionSynchronizationEventHandlerProvider = missionSynchronizationEventHandlerProvider;
		this.synchronizationEventHandlerProvider = synchronizationEventHandlerProvider;
	}

	/// <summary>
	/// A null event throws ArgumentNullException before either factory is called.
	/// </summary>
	public ISynchronizationEventHandler GetValidSynchronizationHandler(BaseSynchronizationEvent synchronizationEvent)
	{
		if (synchronizationEvent == null)
		{
			throw new ArgumentNullException(nameof(synchronizationEvent));
		}

		return GetAppropriateEventHandler(synchronizationEvent);
	}

	private ISynchronizationEventHandler GetAppropriateEventHandler(BaseSynchronizationEvent currentEvent)
	{
		ISynchronizationEventHandler handler;
		if (currentEvent is BaseMissionSynchronizationEvent)
		{
			handler = missionSynchronizationEventHandlerProvider(currentEvent.EventCategory);

			// The mission factory signals a missing category with a MissionEventHandlerNotFound
			// object rather than null, and that marker triggers the fallback. For example, a
			// mission event whose category has only a general handler reaches that handler here.
			if (handler is MissionEventHandlerNotFound)
			{
				handler = synchronizationEventHandlerProvider(currentEvent.EventCategory);
			}
		}
		else
		{
			handler = synchronizationEventHandlerProvider(currentEvent.EventCategory);
		}

		// Only a null from the general factory gets here, and it becomes a
		// SynchronizationException naming the category.
		if (handler == null)
		{
			throw new SynchronizationException($"Cannot find appropriate handler for event {currentEvent.EventCategory}");
		}

		return handler;
	}
}
