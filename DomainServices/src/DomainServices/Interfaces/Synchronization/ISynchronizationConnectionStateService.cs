/*
 * Tracks connection state through a synchronous connected flag, an async update from a
 * master-connection boolean, and a nullable last broker connection time with a getter and a
 * setter.
 */
using System;
using System.Threading.Tasks;

namespace DomainServices.Interfaces.Synchronization
{
    public interface ISynchronizationConnectionStateService
    {
        bool IsConnected();

        Task<bool> UpdateConnectionState(
            bool isConnectedToMaster);

        DateTime? GetLastBrokerConnectionDateTime();

        void SetLastBrokerConnectionDateTime(
            DateTime? lastConnectionDatetimeToBroker);
    }
}
