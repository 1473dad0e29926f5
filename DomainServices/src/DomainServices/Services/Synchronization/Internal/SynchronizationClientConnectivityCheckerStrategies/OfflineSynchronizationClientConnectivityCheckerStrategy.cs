/*
 * Checks connectivity while the client is in offline mode. The base class supplies the broker and
 * master probes, and this strategy acts on their results. Each check first probes the broker and
 * stamps the last broker connection date when the probe succeeds. It then pings the master, and a
 * successful ping switches the client's connection state back to connected. A failed probe leaves
 * both the broker date and the connection state untouched here.
 */
using DomainServices.Interfaces.Synchronization;
using DomainServices.Interfaces.Synchronization.Internal;
using DomainServices.Interfaces.Synchronization.Internal.ConnectivityCheckerStrategies;
using DomainServices.Security.Sessions;
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;
using Common.Logging;
using DomainServices.Interfaces.Synchronization.Internal.Management;

namespace DomainServices.Services.Synchronization.Internal.SynchronizationClientConnectivityCheckerStrategies;

public class OfflineSynchronizationClientConnectivityCheckerStrategy : BaseSynchronizationClientConnectivityCheckerStrategy, IConnectivityCheckerStrategy
{
    private readonly ISynchronizationClientConnectionStateService                            synchronizationClientConnectionStateService;
    private readonly ISynchronizationSettingsService                                         synchronizationSettingsService;
    private readonly ISynchronizationSessionSubservice                                       synchronizationSessionSubservice;
    private readonly ISynchronizationQueueManager                                            synchronizationQueueManager;
    private readonly ISynchronizationClientDataSendingSubservice                             synchronizationClientDataSendingSubservice;
    private readonly IOfflineSynchronizationClientConnectivityCheckerStrategyResultHistory   offlineConnectivityCheckerStrategyResultHistory;
    private readonly ISynchronizationConnectivitySubservice                                  synchronizationConnectivitySubservice;
    private readonly IUserSessionManager                                                     userSessionManager;

    /// <summary>
    /// The RabbitMQ provider, settings service, internal client provider and ping history are
    /// forwarded to the base class, which performs the probes. The rest are kept in fields on this
    /// instance.
    /// </summary>
    public OfflineSynchronizationClientConnectivityCheckerStrategy(
        IUserSessionManager                                                      userSessionManager,
        ISynchronizationConnectivitySubservice                                   synchronizationConnectivitySubservice,
        ISynchronizationInternalClientProvider                                   synchronizationInternalClientProvider,
        ISynchronizationClientDataSendingSubservice                              synchronizationClientDataSendingSubservice,
        ISynchronizationClientConnectionStateService                             synchronizationClientConnectionStateService,
        ISynchronizationSessionSubservice                                        synchronizationSessionSubservice,
        ISynchronizationSettingsService                                          synchronizationSettingsService,
        ISynchronizationRabbitProvider                                           rabbitProvider,
        ISynchronizationQueueManager                                            synchronizationQueueManager,
        IOfflineSynchronizationClientConnectivityCheckerStrategyResultHistory   offlineConnectivityCheckerStrategyResultHistory,
        ISynchronizationPingResultHistory                                        synchronizationPingResultHistory) : base(rabbitProvider, synchronizationSettingsService, synchronizationInternalClientProvider, synchronizationPingResultHistory)
    {
        this.userSessionManager = userSessionManager;
        this.synchronizationConnectivitySubservice = synchronizationConnectivitySubservice;
        this.synchronizationClientConnectionStateService        = synchronizationClientConnectionStateService;
        this.synchronizationSessionSubservice                   = synchronizationSessionSubservice;
        this.synchronizationSettingsService                     = synchronizationSettingsService;
        this.synchronizationClientDataSendingSubservice = synchronizationClientDataSendingSubservice;
        this.synchronizationQueueManager                        = synchronizationQueueManager;
        this.offlineConnectivityCheckerStrategyResultHistory    = offlineConnectivityCheckerStrategyResultHistory;
    }

    /// <summary>
    /// Offline strategy: each check probes the broker connection and records success, then pings the
    /// master; the client is connected again once the master answers over a reachable broker.
    /// </summary>
    public override async Task CheckConnectivity()
    {
        // The broker result does not gate the next step. The master is pinged even when the broker
        // probe fails.
        if (CheckConnectionToRabbit())
        {
            await synchronizationConnectivitySubservice.TryUpdateLastBrokerConnectionDate();
        }

        // Only a successful master ping changes state here. Nothing in this method sets the
        // connection state to false.
        if (await CheckConnectionToMaster())
        {
            await synchronizationClientConnectionStateService.UpdateConnectionState(true);
        }
    }


    private async Task<bool> UpdateMasterSession()
    {
        return await synchronizationSessionSubservice.UpdateClientSession();
    }

    private async Task<bool> UpdateMaster()
    {
        if (await UpdateMasterSession())
        {
            return true;
        }
        return false;
    }

    private string GetSynchronizationUpdateStateEndpoint() => "api/synchronization/state-sync";
}
