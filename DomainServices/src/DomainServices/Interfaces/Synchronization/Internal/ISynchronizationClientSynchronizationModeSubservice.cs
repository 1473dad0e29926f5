/*
 * Sets the client synchronization mode asynchronously and reads it synchronously as an enum value.
 */
using System.Threading.Tasks;
using Common.Enums;

namespace DomainServices.Interfaces.Synchronization.Internal;

public interface ISynchronizationClientSynchronizationModeSubservice
{
    Task SetSynchronizationMode(SynchronizationClientModeEnum synchronizationClientMode);
    SynchronizationClientModeEnum GetSynchronizationClientMode();
}
