/*
 * Decides whether a client node can reach its master, for use by client-side connectivity
 * strategies. CheckConnectionToMaster reads the client settings and pings the master through the
 * internal communication client. It records each ping outcome in a shared history and combines the
 * ping result with the inherited broker check. The history and the client provider are shared
 * state: after enough consecutive failures, the provider rebuilds its client and the history is
 * cleared.
 */
using DomainServices.Interfaces.Synchronization;
using DomainServices.Interfaces.Synchronization.Internal;
using DomainServices.Interfaces.Synchronization.Internal.ConnectivityCheckerStrategies;
using DomainServices.Services.InternalCommunication;

namespace DomainServices.Services.Synchronization.Internal.SynchronizationClientConnectivityCheckerStrategies;

public abstract class BaseSynchronizationClientConnectivityCheckerStrategy : BaseSynchronizationConnectivityCheckerStrategy
{
    /// <summary>
    /// This is the threshold on the history's count of consecutive failed pings. For example, the
    /// tenth failure in a row triggers a client rebuild and a history reset.
    /// </summary>
    private const long NumberOfSubsequentFailedCallsToRefreshInternalCommunicationClient = 10;

    private readonly ISynchronizationSettingsService synchronizationSettingsService;
    private readonly ISynchronizationPingResultHistory synchronizationPingResultHistory;
    private readonly ISynchronizationInternalClientProvider synchronizationInternalClientProvider;

    public BaseSynchronizationClientConnectivityCheckerStrategy(
        ISynchronizationRabbitProvider synchronizationRabbitProvider,
        ISynchronizationSettingsService synchronizationSettingsService,
        ISynchronizationInternalClientProvider synchronizationInternalClientProvider,
        ISynchronizationPingResultHistory synchronizationPingResultHistory
        ) : base(synchronizationRabbitProvider)
    {
        this.synchronizationSettingsService = synchronizationSettingsService;
        this.synchronizationPingResultHistory = synchronizationPingResultHistory;
        this.synchronizationInternalClientProvider = synchronizationInternalClientProvider;
    }

    private string GetPingSynchronizationEndpoint(string clientName)
    {
        return $"api/synchronization/ping?clientName={clientName}";
    }

    protected async Task<bool> CheckConnectionToMaster()
    {
        var clientsInfo = synchronizationSettingsService.GetSynchronizationClientInfo();
        // Without client settings or a master URL there is nothing to ping, so the check fails
        // without touching the history.
        if (clientsInfo == null || string.IsNullOrEmpty(clientsInfo.MasterUrl))
        {
            return false;
        }

        // The client is fetched before the ping, so a rebuild triggered below only takes effect on
        // the next check.
        var internalCommunicationClient = GetInternalCommunicationClient();

        try
        {
            // If the call throws, the Save below never runs, so exceptions go to the catch and do
            // not add to the failure count.
            var pingResponse = await internalCommunicationClient.SendGetAsync<object>(GetPingSynchronizationEndpoint(clientsInfo.ClientName));
            synchronizationPingResultHistory.Save(pingResponse.IsSuccess);

            // The reset after the refresh starts the count over, so the next rebuild needs another
            // full run of consecutive failures.
            if (synchronizationPingResultHistory.NumberOfSubsequentFailedCalls >= NumberOfSubsequentFailedCallsToRefreshInternalCommunicationClient) 
            {
                synchronizationInternalClientProvider.RefreshInternalClient();
                synchronizationPingResultHistory.Reset();
            }

            // The result is true only when the master answered successfully and the inherited
            // broker connection check also passes.
            return pingResponse.IsSuccess && CheckConnectionToRabbit();
        }
        catch (Exception)
        {
            return false;
        }
    }
    protected InternalCommunicationClient GetInternalCommunicationClient()
    {
        return synchronizationInternalClientProvider.GetInternalCommunicationClient();
    }
}
