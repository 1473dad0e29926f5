/*
 * Periodic job that, on the primary node of a distributed setup, reassigns synchronization clients
 * between nodes by writing assignment records. Each run marks clients with stale notifications for
 * release from their node and splits the stored node loads into active and deactivated by
 * connection age. It then evens out the load among active nodes and moves clients off deactivated
 * ones. MoveToNode writes the move records and adjusts the in-memory CurrentLoad counters, so
 * later choices in the same run see the updated counts.
 */
using Common.Services.HostedServices;
using DomainModel.Entitites;
using DomainModel.Security;
using DomainServices.Interfaces.HostedService;
using DomainServices.Interfaces.Synchronization.Internal.Management;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;

namespace Services.HostedServices
{
    public partial class SynchronizationLoadBalancer : BaseHostedService
    {
        private IConfiguration configuration;
        /// <summary>
        /// Heartbeat timeout in minutes, read again from configuration on every run and falling
        /// back to 5.
        /// </summary>
        private int heartbeatTimeout = 5;
        protected override string ExecutionIntervalKey => "Jobs:SynchronizationLoadBalancer:ExecutionIntervalInMilliseconds";

        /// <summary>
        /// This is set at the start of each run and read by MoveToNode, so MoveToNode depends on
        /// ExecuteAction having assigned it first.
        /// </summary>
        private TimeSpan NodeDeactivationTime;

        public SynchronizationLoadBalancer(IServiceProvider serviceProvider, IConfiguration configuration, global::Common.Logging.ILogger logger)
            : base(serviceProvider, configuration, logger)
        {
            this.configuration = configuration;
        }

        protected override async Task ExecuteAction()
        {
            using var scope = serviceProvider.CreateScope();
            var claimsProvider = scope.ServiceProvider.GetRequiredService<IHostedServiceSiteClaimsProvider>();
            var securityContextProvider = scope.ServiceProvider.GetRequiredService<ISecurityContextProvider>();

            var distributedSynchronizationManager =
                scope.ServiceProvider.GetRequiredService<IDistributedSynchronizationManager>();

            var clientRepository = scope.ServiceProvider.GetRequiredService<IRepository<SynchronizationMasterClient>>();

            var systemAssignmentRepository =
                scope.ServiceProvider.GetRequiredService<IRepository<SynchronizationSystemAssignment>>();

            var nodeLoadRepository = scope.ServiceProvider.GetRequiredService<IRepository<SynchronizationNodeLoad>>();

            // Non-distributed deployments stop here, before the configuration is read or any claim
            // is impersonated.
            if (!distributedSynchronizationManager.IsDistributed)
                return;

            // For example, a setting of 10 makes nodes and clients count as inactive after 10
            // minutes without contact, while a missing value gives 5.
            heartbeatTimeout = configuration.GetValue<int?>("Jobs:SynchronizationLoadBalancer:HeartbeatTimeout") ?? 5;
            NodeDeactivationTime = TimeSpan.FromMinutes(heartbeatTimeout);

            var claims = await claimsProvider.Get();
            var claim = claims?.FirstOrDefault();

            // The repository work runs under the first site claim, and the returned handle is
            // disposed when the method exits.
            using var impersonation = securityContextProvider.Impersonate(claim);

            var now = DateTime.UtcNow;
            
            var activeTime = now - NodeDeactivationTime;

            var isPrimaryNode = await distributedSynchronizationManager.IsPrimaryNode();

            // Non-primary nodes do nothing further, so only the primary writes assignment records.
            if (!isPrimaryNode) return;

            var deadClients = clientRepository
                .GetMany(c => c.LastClientNotificationDate < activeTime && !string.IsNullOrEmpty(c.ResponsibleNode))
                .AsNoTracking()
                .ToList();

            foreach (var client in deadClients)
            {
                // The Any check skips clients that already have a Consume=false record for that
                // node, so repeated runs add no duplicates.
                if (!systemAssignmentRepository.Any(a => a.ClientName == client.Name && a.Consume == false && a.Node == client.ResponsibleNode))
                {
                    await systemAssignmentRepository.AddAsync(new SynchronizationSystemAssignment()
                    {
                        ClientName = client.Name,
                        Consume = false,
                        Node = client.ResponsibleNode
                    });
                }
            }

            var loads = nodeLoadRepository.GetAll().AsNoTracking().ToList();

            if (!loads.Any())
                return;

            // The two filters are exact complements. A node is deactivated if either its database
            // or its RabbitMQ connection is older than the timeout, and it is active only if both
            // are within it.
            var deactivatedNodes = loads
                .Where(l => (now - l.LastDatabaseConnection > NodeDeactivationTime || now - l.LastRabbitMqConnection> NodeDeactivationTime))
                .ToList();

            var activeNodes = loads
                .Where(l=> (now - l.LastDatabaseConnection <= NodeDeactivationTime && now - l.LastRabbitMqConnection<= NodeDeactivationTime))
                .ToList();

            // Rebalancing runs first, and because it changes CurrentLoad on the same objects, the
            // later move off deactivated nodes starts from the balanced counts.
            await RebalanceActiveNodes(activeNodes, clientRepository, systemAssignmentRepository);

            await MoveAllFromDeactivatedToActive(deactivatedNodes, activeNodes, clientRepository,
                systemAssignmentRepository);
        }

        private async Task MoveAllFromDeactivatedToActive(
            List<SynchronizationNodeLoad> deactivatedNodes,
            List<SynchronizationNodeLoad> activeNodes,
            IRepository<SynchronizationMasterClient> clientRepository,
            IRepository<SynchronizationSystemAssignment> systemAssignmentRepository)
        {
            deactivatedNodes ??= new List<SynchronizationNodeLoad>();
            activeNodes ??= new List<SynchronizationNodeLoad>();
           
            // With no active node there is nowhere to move to, so clients of deactivated nodes
            // stay where they are for this run.
            if (!activeNodes.Any())
                return;

            foreach (var deadNode in deactivatedNodes)
            {
                var clientsToMove = clientRepository
                    .GetMany(c => c.ResponsibleNode == deadNode.Name)
                    .AsNoTracking()
                    .ToList();

                foreach (var client in clientsToMove)
                {
                    // The least loaded node is recomputed for every client because MoveToNode
                    // raises its count. For example, with active X=2 and Y=3, three clients go to
                    // X, then to X again (a tie at 3, where the first in the list wins), then to
                    // Y.
                    var leastLoaded = activeNodes
                        .OrderBy(n => n.CurrentLoad)
                        .First();
                    await MoveToNode(deadNode, leastLoaded, client, systemAssignmentRepository);
                }
            }
        }

        private async Task RebalanceActiveNodes(
            List<SynchronizationNodeLoad> activeNodes,
            IRepository<SynchronizationMasterClient> clientRepository,
            IRepository<SynchronizationSystemAssignment> systemAssignmentRepository)
        {
            if (activeNodes == null || activeNodes.Count <= 1)
                return;

            // Client rows are read untracked and their ResponsibleNode is not changed here, so
            // without this list of moved names the same client would be picked again.
            var movedClients = new List<string>();
            bool changed;

            do
            {
                changed = false;

                var mostLoaded = activeNodes.OrderByDescending(n => n.CurrentLoad).First();
                var leastLoaded = activeNodes.OrderBy(n => n.CurrentLoad).First();

                // The loop stops once the loads differ by at most one. For example, 5 and 1 move
                // one client to give 4 and 2, then another to give 3 and 3, and then stop, while 3
                // and 2 move nothing.
                var diff = mostLoaded.CurrentLoad - leastLoaded.CurrentLoad;
                if (diff <= 1)
                {
                    break;
                }

                var clientToMove = clientRepository
                    .GetMany(c => c.ResponsibleNode == mostLoaded.Name && !movedClients.Contains(c.Name))
                    .AsNoTracking()
                    .FirstOrDefault();

                // The loop also stops when the busiest node has no unmoved client left, which ends
                // it even if CurrentLoad disagrees with the client rows.
                if (clientToMove == null)
                {
                    break;
                }

                await MoveToNode(mostLoaded, leastLoaded, clientToMove, systemAssignmentRepository);
                movedClients.Add(clientToMove.Name);

                changed = true;
            }
            while (changed);
        }

        private async Task MoveToNode(
            SynchronizationNodeLoad fromNode,
            SynchronizationNodeLoad toNode,
            SynchronizationMasterClient clientToMove,
            IRepository<SynchronizationSystemAssignment> systemAssignmentRepository)
        {
            if (clientToMove == null)
                return;

            var now = DateTime.UtcNow;

            // When the source's database connection is past the timeout, only a Consume=true
            // record for the target is added. Otherwise a Consume=false record for the source is
            // added first, then a Consume=true record for the target, so a node deactivated by
            // RabbitMQ age alone takes the two-record path.
            if (now - fromNode.LastDatabaseConnection > NodeDeactivationTime)
            {
                await systemAssignmentRepository.AddAsync(new SynchronizationSystemAssignment()
                {
                    ClientName = clientToMove.Name,
                    Consume = true,
                    Node = toNode.Name
                });
            }
            else
            {
                await systemAssignmentRepository.AddAsync(new SynchronizationSystemAssignment()
                {
                    ClientName = clientToMove.Name,
                    Consume = false,
                    Node = fromNode.Name
                });

                await systemAssignmentRepository.AddAsync(new SynchronizationSystemAssignment()
                {
                    ClientName = clientToMove.Name,
                    Consume = true,
                    Node = toNode.Name
                });
            }
            
            // The counters change only on these in-memory objects, which later picks in the same
            // run rely on.
            fromNode.CurrentLoad -= 1;
            toNode.CurrentLoad += 1;
        }
    }
}
