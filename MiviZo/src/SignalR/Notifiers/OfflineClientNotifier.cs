/*
 * Pushes connection lost, connection restored and synchronization progress notices to the offline
 * hub. Every call goes to all connected clients with no group or user filtering, so each open
 * offline client sees every notice.
 */
using Microsoft.AspNetCore.SignalR;

using MiviZo.SignalR.Hubs;

using DomainServices.Interfaces.Notifiers;
using DomainServices.Contracts.Synchronization;

namespace MiviZo.SignalR.Notifiers;
/// <summary>
/// service to notifications for offline browser
/// </summary>
public class OfflineClientNotifier: ISynchronizationNotifier
{
    private readonly IHubContext<OfflineHub> HubContext;

    public OfflineClientNotifier(IHubContext<OfflineHub> hubContext)
    {
        HubContext = hubContext;
    }

    public async Task NofityAboutConnectionLost()
    {
        await HubContext.Clients.All.SendAsync("onConnectionLost");
    }

    public async Task NotifyAboutConnectionRestore(string param)
    {
        // The param string is passed through unchanged as the only argument.
        await HubContext.Clients.All.SendAsync("onConnectionRestore", param);
    }

    public async Task NotifyAboutSynchronizationProgress(SynchronizationClientProgressContract notifyContract)
    {
        await HubContext.Clients.All.SendAsync("onUpdateSynchronizationProgress", notifyContract);
    }
}
