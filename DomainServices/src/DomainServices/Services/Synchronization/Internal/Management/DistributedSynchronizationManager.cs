/*
 * Decides whether this process is the primary synchronization node and assigns clients to nodes in
 * a distributed setup. Liveness is judged from node load rows: a node counts as active only while
 * both its last database and last RabbitMQ connection fall inside the heartbeat window. When no
 * active primary exists, IsPrimaryNode queues a request for this node to take the role and reports
 * false for that call. ProcessNewNode handles client heartbeats through AssignClient. AssignClient
 * skips clients that are already assigned or have a pending consume assignment, and otherwise
 * queues the client for the least loaded active node.
 */
using System.Data.SqlTypes;
using Common.Extensions;
using Common.Logging;
using DomainModel.Entitites;
using DomainModel.Enums;
using DomainServices.Contracts.Synchronization;
using DomainServices.Interfaces.Synchronization.Internal.Management;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Configuration;

namespace DomainServices.Services.Synchronization.Internal.Management;

public class DistributedSynchronizationManager : IDistributedSynchronizationManager
{
    /// <summary>
    /// Length of the liveness window, built from heartbeatTimeout in minutes. A node whose last
    /// database or RabbitMQ connection is older than this is treated as inactive.
    /// </summary>
    private readonly TimeSpan NodeDeactivationTime;
    private readonly IRepository<SynchronizationNodeLoad> nodeLoadRepository;
    private readonly IRepository<SynchronizationSystemAssignment> systemAssignment;
    private readonly ISynchronizationMasterClientsManager synchronizationMasterClientsManager;
    private readonly IRepository<SynchronizationMasterClient> synchronizationMasterClientRepository;
    private readonly ILogger logger;
    public bool IsDistributed { get; }
    public string NodeName { get; }
    private int heartbeatTimeout = 5;

    public DistributedSynchronizationManager(
        IConfiguration configuration,
        ILogger logger,
        ISynchronizationMasterClientsManager synchronizationMasterClientsManager,
        IRepository<SynchronizationSystemAssignment> systemAssignment,
        IRepository<SynchronizationNodeLoad> nodeLoadRepository,
        IRepository<SynchronizationMasterClient> synchronizationMasterClientRepository
    )
    {
        IsDistributed = configuration.GetValue<bool>("IsDistributedSystem");
        // A missing name becomes an empty string, so the node name used in every comparison below
        // is never null.
        NodeName = configuration.GetValue<string>("DistributedSystemName") ?? string.Empty;
        // A missing key yields 5, so the window defaults to five minutes.
        this.heartbeatTimeout = configuration.GetValue<int?>("Jobs:SynchronizationLoadBalancer:HeartbeatTimeout") ?? 5;
        this.NodeDeactivationTime = TimeSpan.FromMinutes(this.heartbeatTimeout);
        this.logger = logger;
        this.synchronizationMasterClientsManager = synchronizationMasterClientsManager;
        this.synchronizationMasterClientRepository = synchronizationMasterClientRepository;
        this.systemAssignment = systemAssignment;
        this.nodeLoadRepository = nodeLoadRepository;
    }

    /// <summary>
    /// Reads the first primary row without change tracking. With a 5 minute timeout at 12:00 the
    /// cutoff is 11:55: a primary with a database connection at 11:58 but a RabbitMQ connection at
    /// 11:54 counts as inactive.
    /// </summary>
    public async Task<bool> IsPrimaryNode()
    {
        var now = DateTime.UtcNow;
        var activeSince = now - NodeDeactivationTime;

        var primary = await nodeLoadRepository.GetMany(n => n.IsPrimaryNode)
            .AsNoTracking()
            .FirstOrDefaultAsync()
            .ConfigureAwait(false);

        if (primary != null && primary.LastDatabaseConnection >= activeSince && primary.LastRabbitMqConnection >= activeSince)
        {
            // An active primary exists, so the answer depends only on whether its name matches
            // this node's configured name.
            return primary.Name == NodeName;
        }

        // No active primary node => enqueue assignment for us to take the role
        this.EnqueuePrimaryAssignment();
        return false;
    }

    /// <summary>
    /// An assignment with an empty ClientName stands for a request to take the primary role. The
    /// existence check keeps at most one such request per node.
    /// </summary>
    private void EnqueuePrimaryAssignment()
    {
        var exists = systemAssignment.Any(s => s.Node == this.NodeName && s.ClientName == string.Empty);
        if (!exists)
        {
            var assignment = new SynchronizationSystemAssignment
            {
                ClientName = string.Empty,
                Consume = true,
                Node = this.NodeName,
            };

            systemAssignment.Add(assignment);
        }
    }


    /// <summary>
    /// The notification date is updated first, so every heartbeat refreshes it, even when no
    /// assignment follows.
    /// </summary>
    private async Task<bool> AssignClient(string clientName)
    {
        await this.synchronizationMasterClientsManager.UpdateClientLastNotificationDate(clientName, DateTime.UtcNow);
        // A null result covers both a client already bound to a responsible node and a name with
        // no row at all. Both cases return true.
        var notAssigned = synchronizationMasterClientRepository.GetFirstOrDefault(c => c.Name == clientName && string.IsNullOrEmpty(c.ResponsibleNode));
        if (notAssigned == null)
        {
            // Client is already assigned (by own or another node)
            return true;
        }

        // A pending consume assignment from any node means the client is already queued, so a
        // second one is not added.
        var hasAssignment = this.systemAssignment.GetFirstOrDefault(s => s.ClientName == clientName && s.Consume);
        if (hasAssignment != null)
        {
            return true;
        }

        var now = DateTime.UtcNow;
        var activeTime = now - NodeDeactivationTime;

        // Picks the active node with the lowest CurrentLoad, which may be this node. With loads 3
        // and 7 the node with load 3 is chosen.
        var master = nodeLoadRepository
            .GetMany(l => l.LastDatabaseConnection >= activeTime && l.LastRabbitMqConnection >= activeTime)
            .AsNoTracking()
            .OrderBy(n => n.CurrentLoad)
            .FirstOrDefault();

        // No node is active, so nothing is queued and the caller gets false.
        if (master == null) return false;

        var assignment = new SynchronizationSystemAssignment
        {
            ClientName = clientName,
            Consume = true,
            Node = master.Name,
        };

        this.systemAssignment.Add(assignment);

        return true;
    }

    public async Task<bool> ProcessNewNode(SystemHeartbeatContract contract)
    {
        // Heartbeats from the master are accepted without any assignment work.
        if (contract.IsMaster)
        {
            return true;
        }

        return await AssignClient(contract.Name);
    }
}
