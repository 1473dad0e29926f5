/*
 * Keeps client-side connection state in static fields, so every instance shares the
 * master-connection flag and the last broker connection time. The base class stores the flag
 * through these overrides and then calls OnConnectionStateChange. That hook sends a restore or
 * lost notification only while the client mode is Recovering.
 */
namespace DomainServices.Services.Synchronization;

using System;
using global::Common.Enums;
using Interfaces.Notifiers;
using Interfaces.Synchronization;
using Interfaces.Synchronization.Internal;

public class SynchronizationClientConnectionStateService : BaseSynchronizationConnectionStateService, ISynchronizationClientConnectionStateService
{
   private readonly ISynchronizationSettingsService synchronizationSettingsService;
   private readonly ISynchronizationNotifier synchronizationNotifier;
   private readonly ISynchronizationClientSynchronizationModeSubservice synchronizationClientSynchronizationModeSubservice;
   /// <summary>
   /// Static, so a state set through one instance is seen by all others.
   /// </summary>
   private static bool connectedToMaster;
   private static DateTime? lastConnectedDatetimeToBroker;

   public SynchronizationClientConnectionStateService(ISynchronizationNotifier offlineClientNotifier, ISynchronizationSettingsService synchronizationSettingsService, ISynchronizationClientSynchronizationModeSubservice synchronizationClientSynchronizationModeSubservice)
   {
      this.synchronizationNotifier = offlineClientNotifier;
      this.synchronizationSettingsService = synchronizationSettingsService;
      this.synchronizationClientSynchronizationModeSubservice = synchronizationClientSynchronizationModeSubservice;
   }

   protected override void SetConnectionState(bool connectionState)
   {
      connectedToMaster = connectionState;
   }

   protected override bool GetConnectionState()
   {
      return connectedToMaster;
   }

   protected override async System.Threading.Tasks.Task OnConnectionStateChange()
   {
      // The client info is read on every call, even when the mode check below skips notification;
      // only its MasterUrl is used.
      var clientSettings = this.synchronizationSettingsService.GetSynchronizationClientInfo();

      if (this.synchronizationClientSynchronizationModeSubservice.GetSynchronizationClientMode() == SynchronizationClientModeEnum.Recovering )
      {
         // The state read here is the one UpdateConnectionState has just stored: true sends a
         // restore notice with the master URL, and false sends a lost notice. The else branch
         // covers the only remaining value of the bool.
         if (this.GetConnectionState())
         {
            await this.synchronizationNotifier.NotifyAboutConnectionRestore(clientSettings.MasterUrl);
         }
         else if (this.GetConnectionState() == false)
         {
            await this.synchronizationNotifier.NofityAboutConnectionLost();
         }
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
