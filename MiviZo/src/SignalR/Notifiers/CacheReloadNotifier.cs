/*
 * Broadcasts a cache reload event to every connection on the internal notification hub. Before
 * sending, it stamps the event with the id of the running instance so that receivers can tell
 * which instance raised it.
 */
using Microsoft.AspNetCore.SignalR;

using MiviZo.SignalR.Hubs;

using DomainServices.Interfaces.Notifiers;
using DomainServices.Contracts.InternalCommunication;

using Services.DistributedDeployment;

namespace MiviZo.SignalR.Notifiers;
public class CacheReloadNotifier : IChangeClientNotifier<CacheReloadEvent>
{
    public const string CacheReload = "CacheReload";

    private  IHubContext<InternalNotificationHub> HubContext;
    private readonly IDistributedSystemService DistributedSystemService;


    public CacheReloadNotifier(IHubContext<InternalNotificationHub> hubContext, IDistributedSystemService distributedSystemService)
    {
        HubContext = hubContext;
        DistributedSystemService = distributedSystemService;
    }

    public Task Notify(CacheReloadEvent changeEvent)
    {
        // Any FromInstanceId the caller set is overwritten, so the stamp always names the sending
        // instance.
        changeEvent.FromInstanceId = DistributedSystemService.GetInstanceId();
        return HubContext.Clients.All.SendAsync(CacheReload, changeEvent);
    }
}
