/*
 * On each scheduled run, records that this node is alive in the synchronization cluster.
 * ExecuteAction resolves its services from a fresh scope, impersonates the first hosted-service
 * site claim and picks the node name by role. Without distribution it only emits a session
 * heartbeat to the other side. Otherwise a master node applies its pending system assignments,
 * toggles consuming for its clients and collects those whose version is supported; the heartbeat
 * carrying that list goes to the broker when the connection is ready, and the node-load row is
 * then upserted. _heartbeatTimeout and _nodeDeactivationTime are recomputed each run and read by
 * TryBecomePrimaryAsync.
 */
using System.Diagnostics;
using Common;
using Common.Attributes;
using Common.Enums;
using Common.Enums.EntityEnums;
using Common.Logging;
using Common.Services.HostedServices;
using Contracts.Security;
using DomainModel;
using DomainModel.Entitites;
using DomainModel.Security;
using DomainServices.Contracts.Synchronization;
using DomainServices.Contracts.Synchronization.Events;
using DomainServices.Interfaces.HostedService;
using DomainServices.Interfaces.Synchronization;
using DomainServices.Interfaces.Synchronization.Internal;
using DomainServices.Interfaces.Synchronization.Internal.Events;
using DomainServices.Interfaces.Synchronization.Internal.Management;
using DomainServices.Services.Synchronization.Helpers;
using Framework.DataAccess.DataContext;
using Framework.DataAccess.DataContext.Repositories;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;

namespace Services.HostedServices
{
    public class RabbitMQConnectionKeeper : BaseHostedService
    {
        #region [+ Setup and run ]

        /// <summary>
        /// Configuration key for the run interval in milliseconds, handed to the base class through
        /// this override.
        /// </summary>
        protected override string ExecutionIntervalKey => "Jobs:RabbitMQConnectionKeeper:ExecutionIntervalInMilliseconds";

        #region Fields
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly IConfiguration _configuration;
        /// <summary>
        /// Heartbeat timeout in minutes, taken from the load balancer settings with a default of 5.
        /// </summary>
        private int _heartbeatTimeout;
        /// <summary>
        /// Window within which a node's last database and broker connections must fall for it to
        /// count as active when a primary is elected.
        /// </summary>
        private TimeSpan _nodeDeactivationTime;
        #endregion

        public RabbitMQConnectionKeeper(IServiceProvider serviceProvider, IConfiguration configuration, ILogger logger)
            : base(serviceProvider, configuration, logger)
        {
            _configuration = configuration;
        }

        protected override async Task ExecuteAction()
        {
            using IServiceScope scope = serviceProvider.CreateScope();

            // Read again on every run, so a changed setting takes effect on the next run; for
            // example a value of 5 gives a 5-minute deactivation window.
            _heartbeatTimeout = _configuration.GetValue<int?>("Jobs:SynchronizationLoadBalancer:HeartbeatTimeout") ?? 5;
            _nodeDeactivationTime = TimeSpan.FromMinutes(_heartbeatTimeout);

            var hostedServiceSiteClaimsProvider = scope.ServiceProvider.GetRequiredService<IHostedServiceSiteClaimsProvider>();
            var securityContextProvider = scope.ServiceProvider.GetRequiredService<ISecurityContextProvider>();
            var synchronizationSettingsService = scope.ServiceProvider.GetRequiredService<ISynchronizationSettingsService>();
            var distributedSynchronizationManager = scope.ServiceProvider.GetRequiredService<IDistributedSynchronizationManager>();
            var masterClientRepository = scope.ServiceProvider.GetRequiredService<IRepository<SynchronizationMasterClient>>();
            var systemAssignmentRepository = scope.ServiceProvider.GetRequiredService<IRepository<SynchronizationSystemAssignment>>();
            var nodeLoadRepository = scope.ServiceProvider.GetRequiredService<IRepository<SynchronizationNodeLoad>>();
            var rabbitProvider = scope.ServiceProvider.GetRequiredService<ISynchronizationRabbitProvider>();
            var eventEmitterService = scope.ServiceProvider.GetRequiredService<IEventEmitter>();
            var synchronizationMasterClientsSubservice = scope.ServiceProvider.GetRequiredService<ISynchronizationMasterClientsSubservice>();
            var dataContextProvider = scope.ServiceProvider.GetRequiredService<IDataContextProvider<DataEntitiesContext>>();

            // Only the first claim is used; its site id tags every event emitted during this run.
            var claim = (await hostedServiceSiteClaimsProvider.Get())?.FirstOrDefault();
            var siteId = claim.SiteId;

            using IDisposable impersonation = securityContextProvider.Impersonate(claim);

            // The role decides both the node name and whether assignments and client consuming are
            // handled here.
            var synchronizationRole = synchronizationSettingsService.GetSynchronizationRole();
            bool isMaster = synchronizationRole == SynchronizationRoleEnum.Master;

            // A master reports the name known to the distributed manager, a client reports its
            // configured client name.
            var nodeName = isMaster
                ? distributedSynchronizationManager.NodeName
                : synchronizationSettingsService.GetSynchronizationClientInfo().ClientName;

            // A non-distributed setup skips assignments, the broker heartbeat and the node-load
            // bookkeeping entirely.
            if (!distributedSynchronizationManager.IsDistributed)
            {
                await SendNonDistributedHeartbeatAsync(isMaster, nodeName, siteId, eventEmitterService);
                return;
            }

            // Non-master nodes report no handled clients, so their stored load becomes 0.
            var handledClients = isMaster
                ? await ProcessMasterNodeAsync(
                    nodeName,
                    masterClientRepository,
                    systemAssignmentRepository,
                    synchronizationMasterClientsSubservice,
                    dataContextProvider)
                : [];

            var systemHeartbeatContract = new SystemHeartbeatContract
            {
                IsMaster = isMaster,
                Name = nodeName,
                HandledClients = handledClients
            };

            // False when the broker connection is not ready or the emit call reports failure.
            bool sentToRabbit = await SendSystemHeartbeatAsync(
                systemHeartbeatContract,
                siteId,
                rabbitProvider,
                eventEmitterService);

            // Runs even when the broker send failed, so the database timestamp still advances
            // while the broker timestamp stays unchanged.
            await UpsertNodeLoadAsync(nodeLoadRepository, systemHeartbeatContract, sentToRabbit);
        }
        #endregion

        #region [+ Process master node logic  ]

        /// <summary>
        /// Applies this node's pending assignments and returns the names of the clients it owns
        /// whose version lies between the minimum sync version and the application version.
        /// </summary>
        private async Task<List<string>> ProcessMasterNodeAsync(
            string nodeName,
            IRepository<SynchronizationMasterClient> masterClientRepository,
            IRepository<SynchronizationSystemAssignment> systemAssignmentRepository,
            ISynchronizationMasterClientsSubservice synchronizationMasterClientsSubservice,
            IDataContextProvider<DataEntitiesContext> dataContextProvider)
        {
            var handledClients = new List<string>();

            // Oldest first, so when one client has several assignments the newest decides its
            // final consuming state; for example consume then stop leaves consuming disabled.
            var assignments = systemAssignmentRepository
                .GetMany(a => a.Node == nodeName)
                .OrderBy(s => s.DateCreated)
                .ToList();

            // Loaded untracked before any assignment is applied, so a client assigned during this
            // run appears in the returned list only from the next run on.
            var allClients = masterClientRepository
                .GetMany(c => c.ResponsibleNode == nodeName)
                .AsNoTracking()
                .ToList();

            // Consuming is re-enabled on every run for each client this node already owns, not
            // only for new ones.
            foreach (var client in allClients)
            {
                await ProcessClientAsync(client.Name, true, synchronizationMasterClientsSubservice);
            }

            var assignmentsToDelete = new List<SynchronizationSystemAssignment>();

            foreach (var assignment in assignments)
            {
                // If ClientName is null or empty, retry to become primary and skip further processing
                if (string.IsNullOrEmpty(assignment.ClientName))
                {
                    // An assignment without a client name is a request to elect a primary; the
                    // election result is ignored and the assignment is removed either way.
                    await TryBecomePrimaryAsync(nodeName, dataContextProvider);
                    assignmentsToDelete.Add(assignment);
                }
                else if (allClients.Any(a => a.Name == assignment.ClientName && assignment.Consume))
                {
                    // Skip processing if the assignment is already handled and consumption is active
                    assignmentsToDelete.Add(assignment);
                }
                else
                {
                    // Process the client and update its state if successful
                    if (await ProcessClientAsync(assignment.ClientName, assignment.Consume, synchronizationMasterClientsSubservice))
                    {
                        // ProcessClientAsync returns true whenever it completes, so this update
                        // runs for each processed assignment; an exception in the subservice skips
                        // it and the deletion below.
                        UpdateClientResponsibleNode(assignment.ClientName, assignment.Consume, masterClientRepository, nodeName);
                    }
                    assignmentsToDelete.Add(assignment);
                }
            }

            if (assignmentsToDelete.Count > 0)
            {
                // Every processed assignment is removed, including ones that only triggered a
                // primary election.
                systemAssignmentRepository.DeleteRange(assignmentsToDelete);
            }

            foreach (var client in allClients)
            {
                // Convert client version or use a default version if none exists
                var clientVersion = string.IsNullOrEmpty(client.VersionNumber) ? new Version(0, 0, 0, 0) : new Version(client.VersionNumber);

                // Compare with the current application minimum and maximum version
                if (clientVersion >= ApplicationHelper.MinSyncVersion && clientVersion <= ApplicationHelper.VersionNumber)
                {
                    handledClients.Add(client.Name);
                }
            }

            return handledClients;
        }

        /// <summary>
        /// Tries to make the current node the primary node
        /// </summary>
        private async Task<bool> TryBecomePrimaryAsync(string nodeName, IDataContextProvider<DataEntitiesContext> dataContextProvider)
        {
            // Example: with a 5-minute window and now at 12:00, activeTime is 11:55, and a primary
            // whose last database and broker connections are both at or after 11:55 keeps its
            // role.
            var nowUtc = DateTime.UtcNow;
            var activeTime = nowUtc - _nodeDeactivationTime;

            // All queries and the save below go through this one context so they share the
            // transaction.
            var _dbContext = dataContextProvider.Get();

            // Serializable isolation makes the read of the current primary and the reassignment
            // conflict when several nodes attempt it at once.
            var transaction = await _dbContext.Database
                .BeginTransactionAsync(System.Data.IsolationLevel.Serializable);

            try
            {
                // Check if current primary node is active
                var primary = await _dbContext.SynchronizationNodeLoads
                    .Where(n => n.IsPrimaryNode == true)
                    .SingleOrDefaultAsync();

                // If primary exists and is active → stop here
                if (primary != null &&
                    primary.LastDatabaseConnection >= activeTime &&
                    primary.LastRabbitMqConnection >= activeTime)
                {
                    await transaction.RollbackAsync();

                    // Nothing is changed; the result only says whether this node already is the
                    // active primary.
                    return primary.Name == nodeName;
                }

                // Check if current node is registered
                var me = await _dbContext.SynchronizationNodeLoads
                    .FirstOrDefaultAsync(n => n.Name == nodeName);

                //current node is not registered yet
                if (me is null)
                {
                    // An unregistered node cannot take the role; the transaction is left
                    // uncommitted and rolled back when disposed.
                    return false;
                }

                // Fetch and de-select ALL primary nodes
                var primaries = await _dbContext.SynchronizationNodeLoads
                    .Where(n => n.IsPrimaryNode == true)
                    .ToListAsync();

                // Clears every primary flag, not just one, so exactly this node is marked
                // afterwards.
                foreach (var p in primaries)
                    p.IsPrimaryNode = false;

                // self-register as primary
                me.IsPrimaryNode = true;
                // Fresh timestamps make the new primary count as active at once for other nodes
                // checking activeTime.
                me.LastDatabaseConnection = nowUtc;
                me.LastRabbitMqConnection = nowUtc;

                await _dbContext.SaveChangesAsync();
                await transaction.CommitAsync();

                return true;
            }
            finally
            {
                // Disposing an uncommitted transaction rolls it back, which covers the early
                // returns and any exception.
                if (transaction is not null)
                    await transaction.DisposeAsync();
            }
        }

        /// <summary>
        /// Returns whether the heartbeat reached the broker; the result decides whether the broker
        /// timestamp is refreshed.
        /// </summary>
        private async Task<bool> SendSystemHeartbeatAsync(
            SystemHeartbeatContract contract,
            Guid siteId,
            ISynchronizationRabbitProvider rabbitProvider,
            IEventEmitter eventEmitterService)
        {
            // The event is addressed through a header naming the primary node.
            var changeEvent = new BaseSynchronizationEvent(
                        SynchronizationEventType.System_Heartbeat,
                        SynchronizationEventCategory.System,
                        contract, null, siteId)
            {
                Headers = [SynchronizationNamingHelper.GetPrimaryNodeName()]
            };
            if (!rabbitProvider.IsRabbitConnectionReadyToUse())
            {
                // If mq is not yet connected, only the database gets the heartbeat.
                return false;
            }
            // The same primary node name is passed as routing value, matching the header set
            // above.
            return await eventEmitterService.EmitEvent(
                        changeEvent,
                        SynchronizationNamingHelper.GetSystemHeartbeatExchangeName(),
                        false,
                        true,
                        false,
                        [SynchronizationNamingHelper.GetPrimaryNodeName()]);
        }

        /// <summary>
        /// Sends the application version as a session event, to the clients when this node is
        /// master and to the master otherwise.
        /// </summary>
        private async Task SendNonDistributedHeartbeatAsync(bool isMaster, string nodeName, Guid siteId,
            IEventEmitter eventEmitterService)
        {
            var heartbeatContract = new UserSessionUpdateContract() { VersionNumber = ApplicationHelper.VersionNumber.ToString() };
            var changeEvent = new BaseSynchronizationEvent(
                     SynchronizationEventType.System_Heartbeat,
                     SynchronizationEventCategory.Session,
                     heartbeatContract, null, siteId)
            {
                Headers = [nodeName]
            };
            await eventEmitterService.EmitEvent(changeEvent,
                isMaster ? SynchronizationNamingHelper.GetToClientsSessionHeaderExchangeName() : SynchronizationNamingHelper.GetToMasterSessionHeaderExchangeName(),
                false,
                true,
                true,
                [nodeName]);
        }

        /// <summary>
        /// Stores the node's load as its handled-client count and refreshes its timestamps,
        /// inserting the row on first sight.
        /// </summary>
        private async Task UpsertNodeLoadAsync(
            IRepository<SynchronizationNodeLoad> nodeLoadRepository,
            SystemHeartbeatContract contract,
            bool heartbeatSentToRabbit)
        {
            var now = DateTime.UtcNow;
            var nodeName = contract.Name;
            // The load is the number of handled clients, or 0 when none are reported.
            var currentLoad = contract.HandledClients?.Count ?? 0;
            var nodeLoad = nodeLoadRepository.GetFirstOrDefault(m => m.Name == nodeName);
            if (nodeLoad == null)
            {
                // When the broker send failed, a new row keeps the default minimum date for the
                // broker connection, so it fails the activity check until a broker heartbeat
                // succeeds.
                nodeLoad = new SynchronizationNodeLoad
                {
                    Name = nodeName,
                    CurrentLoad = currentLoad,
                    LastDatabaseConnection = now,
                    LastRabbitMqConnection = heartbeatSentToRabbit ? now : default
                };
                nodeLoadRepository.Add(nodeLoad);
            }
            else
            {
                nodeLoad.CurrentLoad = currentLoad;
                nodeLoad.LastDatabaseConnection = now;
                // An existing row keeps its previous broker timestamp on failure, so it ages out
                // after the deactivation window.
                if (heartbeatSentToRabbit)
                {
                    nodeLoad.LastRabbitMqConnection = now;
                }
                await nodeLoadRepository.UpdateAsync(nodeLoad);
            }
        }

        /// <summary>
        /// Does nothing when no client with that name exists.
        /// </summary>
        private void UpdateClientResponsibleNode(string clientName, bool consume, IRepository<SynchronizationMasterClient> repository, string nodeName)
        {
            var existingClient = repository.GetFirstOrDefault(c => c.Name == clientName);
            if (existingClient is null) return;

            // Stopping consumption clears the owner, so the client no longer matches this node's
            // client query on later runs.
            existingClient.ResponsibleNode = consume ? nodeName : string.Empty;
            repository.Update(existingClient);
        }

        /// <summary>
        /// Switches session, offline and document-archive consuming together in that order;
        /// failures propagate as exceptions rather than a false result.
        /// </summary>
        private static async Task<bool> ProcessClientAsync(string clientName, bool consume, ISynchronizationMasterClientsSubservice synchronizationMasterClientsSubservice)
        {
            if (consume)
            {
                await synchronizationMasterClientsSubservice.EnableSessionConsuming(clientName);
                await synchronizationMasterClientsSubservice.EnableOfflineConsuming(clientName);
                await synchronizationMasterClientsSubservice.EnableDocumentArchiveConsuming(clientName);
            }
            else
            {
                await synchronizationMasterClientsSubservice.DisableSessionConsuming(clientName);
                await synchronizationMasterClientsSubservice.DisableOfflineConsuming(clientName);
                await synchronizationMasterClientsSubservice.DisableDocumentArchiveConsuming(clientName);
            }
            return true;
        }
        #endregion
    }
}
