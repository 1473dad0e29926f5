/*
 * Template for a synchronization connection flag: subclasses supply its storage and a change hook,
 * and UpdateConnectionState compares the flag, stores it, then runs the hook.
 */
namespace DomainServices.Services.Synchronization;

using System;
using System.Threading.Tasks;
using Interfaces.Synchronization;

public abstract class BaseSynchronizationConnectionStateService : ISynchronizationConnectionStateService
{
   public bool IsConnected()
   {
      return GetConnectionState();
   }

   public async Task<bool> UpdateConnectionState(bool connectionState)
   {
      // The comparison must run before SetConnectionState. The hook is awaited on every call,
      // changed or not, so a stored true updated to true still runs the hook and returns false.
      bool isConnectionStateChanged = !(this.GetConnectionState() == connectionState);

      this.SetConnectionState(connectionState);
      await this.OnConnectionStateChange();

      return isConnectionStateChanged;
   }

   protected abstract void SetConnectionState(bool connectionState);

   protected abstract bool GetConnectionState();

   protected abstract Task OnConnectionStateChange();

   public abstract DateTime? GetLastBrokerConnectionDateTime();
   public abstract void SetLastBrokerConnectionDateTime(DateTime? lastConnectionDatetimeToBroker);

}
