/*
 * Asynchronously maps a client name to a synchronization mode value.
 */
using Common.Enums;

namespace DomainServices.Interfaces.Security.Internal;

public interface ISynchronizationModeProviderService
{
    Task<SynchronizationModeEnum> Get(string clientName);
}
