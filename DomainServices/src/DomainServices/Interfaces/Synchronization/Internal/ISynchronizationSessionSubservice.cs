/*
 * Updates the session on the client side with a bool result. On the master side it takes a session
 * contract and returns one.
 */
using DomainServices.Contracts.Synchronization;
using DomainServices.Contracts.Synchronization.Events;

namespace DomainServices.Interfaces.Synchronization.Internal;

public interface ISynchronizationSessionSubservice
{
    Task<bool> UpdateClientSession();
    Task<SessionSynchronizationContract> UpdateSessionMaster(SessionSynchronizationContract sessionSynchronizationContract);
}
