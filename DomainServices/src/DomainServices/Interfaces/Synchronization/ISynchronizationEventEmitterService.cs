/*
 * Emits one event, with an option to skip the handler scope. It also opens a disposable scope in
 * which event emitting is suspended.
 */
using System;
using System.Threading.Tasks;
using DomainServices.Contracts.Synchronization.Events;

namespace DomainServices.Interfaces.Synchronization;

public interface ISynchronizationEventEmitterService
{
    Task EmitEvent(
        BaseSynchronizationEvent currentEvent,
        bool skipSynchronizationHandlerScope = false
    );

    IDisposable BeginSynchronizationSuspendedEventEmittingScope();
}
