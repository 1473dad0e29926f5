/*
 * Builds and caches the client used to reach the master node, from the master URL, site,
 * credentials, client name and offline-check timeout in the synchronization settings.
 */
using DomainServices.Contracts.Synchronization;
using DomainServices.Interfaces.Synchronization;
using DomainServices.Interfaces.Synchronization.Internal;
using DomainServices.Services.InternalCommunication;

namespace DomainServices.Services.Synchronization.Internal
{
    public class SynchronizationInternalClientProvider : ISynchronizationInternalClientProvider
    {
        private readonly ISynchronizationSettingsService synchronizationSettingsService;

        public SynchronizationInternalClientProvider(ISynchronizationSettingsService synchronizationSettingsService)
        {
            this.synchronizationSettingsService = synchronizationSettingsService;
        }

        /// <summary>
        /// Because the field is static, every provider instance shares one client, which stays
        /// until RefreshInternalClient replaces it.
        /// </summary>
        private static InternalCommunicationClient? internalCommunicationClient = null;

        /// <summary>
        /// The client is created lazily on the first call from the settings at that moment; later
        /// settings changes are not picked up until RefreshInternalClient runs.
        /// </summary>
        public InternalCommunicationClient GetInternalCommunicationClient()
        {
            if (internalCommunicationClient == null) {
                internalCommunicationClient = CreateInternalClient();
            }

            return internalCommunicationClient;
        }

        public void RefreshInternalClient() {
            // Rebuilds from the current settings every time and replaces the shared client for all
            // later callers.
            internalCommunicationClient = CreateInternalClient();
        }

        private InternalCommunicationClient CreateInternalClient() {
            var synchronizationInfo = synchronizationSettingsService.GetSynchronizationClientInfo();
            var timeout = synchronizationSettingsService.GetOfflineCheckTimeout();

            // The timeout is passed in whole milliseconds, and the int cast drops fractions: 2.5 s
            // becomes 2500, and 1.0004 s becomes 1000.
            return new InternalCommunicationClient(synchronizationInfo.MasterUrl, synchronizationInfo.MasterSite, synchronizationInfo.MasterUsername, synchronizationInfo.MasterPassword, synchronizationInfo.ClientName, (int)timeout.TotalMilliseconds);
        }
    }
}
