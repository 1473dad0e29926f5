/*
 * Sends an equipment change to the equipment group of the object the event names, on the central
 * web hub.
 */
using Microsoft.AspNetCore.SignalR;


using MiviZo.SignalR.SiteFiltering;

using Interfaces.Notifiers;

namespace MiviZo.SignalR.Notifiers;

public class ObjectEquipmentClientNotifier : IObjectEquipmentClientNotifier
{
    private readonly ITopicHubContext<Hubs.CentralWebHub> HubContext;
    private const string group = "/central/object-equipment";

    public ObjectEquipmentClientNotifier(ITopicHubContext<Hubs.CentralWebHub> hubContext)
    {
        HubContext = hubContext;
    }

    public async Task ObjectEquipmentChanged(ChangeEvents.EquipmentChangedEvent changedEvent)
    {
        // The group is keyed by ObjectId rather than by a mission id, so object O gives
        // "/central/object-equipment/O".
        var groupKey = $"{group}/{changedEvent.ObjectId}";
        await HubContext.Clients.Group(groupKey).SendAsync("objectEquipmentChange", changedEvent);
    }
}
