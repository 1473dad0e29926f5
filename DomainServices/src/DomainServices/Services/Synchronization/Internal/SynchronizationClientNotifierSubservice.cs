/*
 * Builds a synchronization progress report for a client that is offline or in manual mode, and
 * pushes it through the synchronization notifier. It first checks the connection state and the
 * current mode. It then asks the queue manager whether a Rabbit channel is usable, and that answer
 * decides where the queue counts come from: the broker's per-client queues or the local client
 * event storage. No state is kept between calls; every value is read fresh from the injected
 * services.
 */
using DomainServices.Contracts.Synchronization;
using DomainServices.Interfaces.Notifiers;
using DomainServices.Interfaces.Synchronization;
using DomainServices.Interfaces.Synchronization.Internal;
using DomainServices.Interfaces.Synchronization.Internal.Events;
using DomainServices.Interfaces.Synchronization.Internal.Management;
using DomainServices.Services.Synchronization.Helpers;

namespace DomainServices.Services.Synchronization.Internal;

public class SynchronizationClientNotifierSubservice : ISynchronizationClientNotifierSubservice
{
    private readonly IClientEventStorage clientEventStorage;
    private readonly ISynchronizationSettingsService synchronizationSettingsService;

    private readonly ISynchronizationQueueManager synchronizationQueueManager;
    private readonly ISynchronizationClientConnectionStateService synchronizationClientConnectionStateService;
    private readonly ISynchronizationNotifier offlineClientNotifier;
    private readonly ISynchronizationClientSynchronizationModeSubservice synchronizationClientSynchronizationModeSubservice;

    public SynchronizationClientNotifierSubservice(IClientEventStorage clientEventStorage, ISynchronizationSettingsService synchronizationSettingsService, ISynchronizationQueueManager synchronizationQueueManager, ISynchronizationClientConnectionStateService synchronizationClientConnectionStateService, ISynchronizationNotifier offlineClientNotifier, ISynchronizationClientSynchronizationModeSubservice synchronizationClientSynchronizationModeSubservice)
    {
        this.clientEventStorage = clientEventStorage;
        this.synchronizationQueueManager = synchronizationQueueManager;
        this.synchronizationClientConnectionStateService = synchronizationClientConnectionStateService;
        this.synchronizationSettingsService = synchronizationSettingsService;
        this.offlineClientNotifier = offlineClientNotifier;
        this.synchronizationClientSynchronizationModeSubservice = synchronizationClientSynchronizationModeSubservice;
    }

    public async Task UpdateSynchronizationProgress()
    {
        // Reports only when the client is disconnected or its mode is anything other than
        // Connected; a connected client in Connected mode gets no notification at all.
        if (!this.synchronizationClientConnectionStateService.IsConnected() || this.synchronizationClientSynchronizationModeSubservice.GetSynchronizationClientMode() != global::Common.Enums.SynchronizationClientModeEnum.Connected)
        {
            SynchronizationClientContract clientInfo = synchronizationSettingsService.GetSynchronizationClientInfo();

            bool isRabbitConnectionAvailable = await synchronizationQueueManager.IsChannelAvailable();

            int? numberOfEventsInPersonalQueue;
            int? numberOfEventsInOfflineQueue;

            if (!isRabbitConnectionAvailable)
            {
                // Without a channel the personal queue cannot be asked, so its count is sent as
                // null, and the offline count comes from locally stored events instead.
                numberOfEventsInPersonalQueue = null;
                numberOfEventsInOfflineQueue = await this.clientEventStorage.GetNumberOfStoredEvents();
            }
            else
            {
                // Both queue names are derived from the same ClientName, so the report describes
                // this client's own personal and offline queues on the broker.
                numberOfEventsInPersonalQueue = await synchronizationQueueManager.GetNumberOfMessagesOnQueue(SynchronizationNamingHelper.GetPersonalQueueName(clientInfo.ClientName));
                numberOfEventsInOfflineQueue = await synchronizationQueueManager.GetNumberOfMessagesOnQueue(SynchronizationNamingHelper.GetOfflineQueueName(clientInfo.ClientName));
            }

            // IsRabbitConnectionAvailable tells the receiver which of the two sources filled the
            // counts.
            await offlineClientNotifier.NotifyAboutSynchronizationProgress(new SynchronizationClientProgressContract()
            {
                IsRabbitConnectionAvailable = isRabbitConnectionAvailable,
                NumberOfEventsInOfflineQueue = numberOfEventsInOfflineQueue,
                NumberOfEventsInPersonalQueue = numberOfEventsInPersonalQueue
            });
        }
    }
}
