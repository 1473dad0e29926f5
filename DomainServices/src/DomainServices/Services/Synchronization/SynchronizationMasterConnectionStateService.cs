/*
 * Tracks the master's connection to the Rabbit broker for the base connection-state class and
 * reacts when it changes. The connection flag and the last connection time are static, so every
 * instance in the process reads and writes the same values; the flag starts as connected. On a
 * change to connected, the master state moves to RealtimeSynchronization and a restore
 * notification is sent. On a change to disconnected, the state moves to ConnectionNotAvailable and
 * a loss notification is sent. In both cases the state is updated before the notification.
 */
using Common.Enums;
using DomainServices.Interfaces.Notifiers;
using DomainServices.Interfaces.Synchronization;
using DomainServices.Interfaces.Synchronization.Internal;
using DomainServices.Interfaces.Synchronization.Internal.Management;
using System;
using System.Threading.Tasks;

namespace DomainServices.Services.Synchronization
{
    public class SynchronizationMasterConnectionStateService : BaseSynchronizationConnectionStateService, ISynchronizationMasterConnectionStateService
    {
        private static bool connectedToRabbit = true;
        /// <summary>
        /// Null until SetLastBrokerConnectionDateTime is first called. It is shared by every
        /// instance in the process.
        /// </summary>
        private static DateTime? lastConnectedDatetimeToBroker = null;

        private readonly ISynchronizationMasterStateManager synchronizationMasterStateManager;
        private readonly ISynchronizationNotifier synchronizationNotifier;
        private readonly ISynchronizationMasterConnectionSubservice synchronizationMasterRestoreConnectionSubservice;

        public SynchronizationMasterConnectionStateService(ISynchronizationNotifier synchronizationNotifier,
                                                           ISynchronizationMasterStateManager synchronizationMasterStateManager,
                                                           ISynchronizationMasterConnectionSubservice synchronizationMasterRestoreConnectionSubservice)
        {
            this.synchronizationNotifier = synchronizationNotifier;
            this.synchronizationMasterStateManager = synchronizationMasterStateManager;
            this.synchronizationMasterRestoreConnectionSubservice = synchronizationMasterRestoreConnectionSubservice;
        }
        protected override bool GetConnectionState()
        {
            return connectedToRabbit;
        }

        protected override void SetConnectionState(bool connectionState)
        {
            // Writes the static flag, so the new state is visible to every instance at once.
            connectedToRabbit = connectionState;
        }

        protected override async Task OnConnectionStateChange()
        {
            if (GetConnectionState() == true)
            {
                // The state is awaited before the notifier, so notified parties can already read
                // the new state.
                await synchronizationMasterStateManager.UpdateMasterSynchronizationState(SynchronizationMasterStateEnum.RealtimeSynchronization);
                await synchronizationNotifier.NotifyAboutConnectionRestore(String.Empty);
            }
            else if (GetConnectionState() == false)
            {
                await synchronizationMasterStateManager.UpdateMasterSynchronizationState(SynchronizationMasterStateEnum.ConnectionNotAvailable);
                // This branch runs whenever the flag is false, so each change to disconnected
                // marks the master as ConnectionNotAvailable.
                await synchronizationNotifier.NofityAboutConnectionLost();
            }
        }

        public override DateTime? GetLastBrokerConnectionDateTime()
        {
            return lastConnectedDatetimeToBroker;
        }

        public override void SetLastBrokerConnectionDateTime(DateTime? lastConnectionDatetimeToBroker)
        {
            lastConnectedDatetimeToBroker = lastConnectionDatetimeToBroker;
        }
    }
}
