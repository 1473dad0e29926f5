/*
 * Gathers synchronization endpoints behind one entry point. They are role, client, master and
 * master-state queries, client state and session exchange, ping handling by client name, reading
 * and switching the client mode, and a check for recent client connection failures.
 */
using System.Threading.Tasks;
using DomainServices.Contracts.Synchronization;

namespace DomainServices.Interfaces.Synchronization;

public interface ISynchronizationFacade
{
    SynchronizationRoleContract GetSynchronizationRoleInfo();

    SynchronizationClientContract GetSynchronizationClientInfo();

    Task<SynchronizationMasterContract> GetSynchronizationMasterInfo();

    Task<SynchronizationMasterStateContract> GetSynchronizationMasterState();

    Task StateSynchronization(
        SynchronizationClientStateContract synchronizationClientStateContract);

    /// <summary>
    /// Takes and returns a SessionSynchronizationContract, so the reply has the same contract type
    /// as the request.
    /// </summary>
    Task<SessionSynchronizationContract> SessionSynchronization(
        SessionSynchronizationContract sessionSynchronizationContract);

    Task HandleSynchronizationPing(
        string clientName);

    Task ChangeSynchronizationClientMode();

    SynchronizationClientModeContract GetSynchronizationClientMode();

    Task<bool> HasAnyClientConnectionFailedRecently();
}
