using Microsoft.AspNetCore.SignalR;

using MiviZo.SignalR.SiteFiltering;

using Interfaces.Notifiers;

namespace MiviZo.SignalR.Notifiers;

/// <summary>
/// Sends changes of the special equipment list to the shared administration group.
/// </summary>
public class AdminEquipmentClientNotifier : IAdminEquipmentClientNotifier
{
    private readonly ITopicHubContext<Hubs.CentralWebHub> HubContext;
    private const string group = "/central/admin-equipment";

    public AdminEquipmentClientNotifier(ITopicHubContext<Hubs.CentralWebHub> hubContext)
    {
        HubContext = hubContext;
    }

    public async Task AdminEquipmentChanged(ChangeEvents.EquipmentChangedEvent changedEvent)
    {
        await HubContext.Clients.Group(group).SendAsync("adminEquipmentChange", changedEvent);
    }
}
