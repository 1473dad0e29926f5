/*
 * Holds the client's synchronization mode and, whenever it is set to ManualSynchronization,
 * notifies that the connection was lost. Writes are serialized by a semaphore, while reads are
 * not.
 */
using Common.Enums;
using DomainServices.Interfaces.Notifiers;
using DomainServices.Interfaces.Synchronization.Internal;

namespace DomainServices.Services.Synchronization.Internal;

public class SynchronizationClientSynchronizationModeSubservice : ISynchronizationClientSynchronizationModeSubservice
{
    private readonly ISynchronizationNotifier offlineClientNotifier;

    /// <summary>
    /// The semaphore has one slot and belongs to the instance, while the mode field is static, so
    /// it orders writes only among callers of the same instance.
    /// </summary>
    private readonly SemaphoreSlim lockObject = new SemaphoreSlim(1, 1);

    public SynchronizationClientSynchronizationModeSubservice(ISynchronizationNotifier offlineClientNotifier)
    {
        this.offlineClientNotifier = offlineClientNotifier;
    }

    public SynchronizationClientModeEnum GetSynchronizationClientMode()
    {
        return synchronizationMode;
    }

    public async Task SetSynchronizationMode(SynchronizationClientModeEnum synchronizationClientMode)
    {
        await this.lockObject.WaitAsync();

        try
        {
            synchronizationMode = synchronizationClientMode;

            if (synchronizationClientMode == SynchronizationClientModeEnum.ManualSynchronization)
            {
                await this.offlineClientNotifier.NofityAboutConnectionLost();
            }
        }
        finally
        {
            this.lockObject.Release();
        }
    }

    /// <summary>
    /// Shared by all instances; a fresh process starts in ManualSynchronization.
    /// </summary>
    private static SynchronizationClientModeEnum synchronizationMode = SynchronizationClientModeEnum.ManualSynchronization;
}
