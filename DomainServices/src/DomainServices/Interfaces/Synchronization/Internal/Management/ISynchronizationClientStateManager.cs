/*
 * Client-side synchronization state. It covers initialization, the last synchronized event id, the
 * client state stored with an initial queue name, the settings contract, the state dto and the
 * sync mode.
 */
using Common.Enums;
using DomainServices.Contracts.Synchronization;
using DomainServices.Dto.Synchronization;

namespace DomainServices.Interfaces.Synchronization.Internal.Management;

public interface ISynchronizationClientStateManager
{
    Task InitializeClient();

    Task UpdateLastSynchronizedEvent(Guid eventId);

    /// <summary>
    /// Nullable, so the result can hold no last synchronized event.
    /// </summary>
    Task<Guid?> GetLastSynchronizedEventId();

    /// <summary>
    /// The state enum and the queue name are passed together in one call.
    /// </summary>
    Task UpdateClientSynchronizationState(SynchronizationClientStateEnum synchronizationClientStateEnum, string initialQueueName);

    Task<SynchronizationClientSettingsContract> GetSynchronizationClientSettings();

    Task<SynchronizationClientStateDto> GetSynchronizationClientState();

    /// <summary>
    /// The only synchronous member; the mode is returned without awaiting.
    /// </summary>
    SynchronizationClientModeEnum GetClientSyncMode();
}
