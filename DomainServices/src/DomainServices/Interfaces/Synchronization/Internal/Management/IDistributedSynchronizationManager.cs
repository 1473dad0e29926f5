/*
 * Reports whether synchronization is distributed, gives this node's name and whether it is
 * primary, and processes heartbeats from new nodes.
 */
using DomainServices.Contracts.Synchronization;

namespace DomainServices.Interfaces.Synchronization.Internal.Management;

public interface IDistributedSynchronizationManager
{
    bool IsDistributed { get; }

    string NodeName { get; }

    /// <summary>
    /// Takes a heartbeat contract and returns a bool for the outcome.
    /// </summary>
    Task<bool> ProcessNewNode(SystemHeartbeatContract contract);

    Task<bool> IsPrimaryNode();
}
