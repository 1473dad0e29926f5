using Microsoft.AspNetCore.SignalR;

using MiviZo.SignalR.Hubs;
using MiviZo.SignalR.SiteFiltering;

using DomainServices.Interfaces.Notifiers;
using DomainServices.Notifications.Maps.Access;

namespace MiviZo.SignalR.Notifiers;
/// <summary>
/// Implementace notifikačního service pro žádosti o streamingu map pomocí SignalR
/// </summary>
public class StreamRequestClientNotifier : IStreamRequestClientNotifier
{
    /// <summary>
    /// All stream request events go only to the single user named in the notification.
    /// </summary>
    private readonly ITopicHubContext<StreamRequestHub> HubContext;
    /// <summary>
    /// Konsturktor
    /// </summary>
    /// <param name="hubContext"></param>
    public StreamRequestClientNotifier(ITopicHubContext<StreamRequestHub> hubContext)
    {
        HubContext = hubContext;
    }
    /// <summary>
    /// metoda pro předání notifikace o požadavku streamingu mapy
    /// </summary>
    /// <param name="notification"></param>
    /// <returns></returns>
    public async Task SendStreamingRequested(MapEventNotification notification)
    {
        await SendStreamingRequestNotification("streamRequested", notification);
    }
    /// <summary>
    /// metoda pro předání notifikace o přijetí streamingu mapy
    /// </summary>
    /// <param name="notification"></param>
    /// <returns></returns>
    public async Task SendStreamingRequestAccepted(MapEventNotification notification)
    {
        await SendStreamingRequestNotification("streamRequestAccepted", notification);
    }
    /// <summary>
    /// metoda pro předání notifikace o zamítnutí streamingu mapy
    /// </summary>
    /// <param name="notification"></param>
    /// <returns></returns>
    public async Task SendStreamingRequestDeclined(MapEventNotification notification)
    {
        await SendStreamingRequestNotification("streamRequestDeclined", notification);
    }
    /// <summary>
    /// metoda pro předání notifikace o zrušení streamingu mapy
    /// </summary>
    /// <param name="notification"></param>
    /// <returns></returns>
    public async Task SendStreamingRequestCanceled(MapEventNotification notification)
    {
        await SendStreamingRequestNotification("streamRequestCanceled", notification);
    }
    /// <summary>
    /// metoda pro předání notifikace o vypršení požadavku na streamingu mapy
    /// </summary>
    /// <param name="notification"></param>
    /// <returns></returns>
    public async Task SendStreamingRequestExpired(MapEventNotification notification)
    {
        await SendStreamingRequestNotification("streamRequestExpired", notification);
    }
    /// <summary>
    /// metoda pro předání notifikace o daném eventu na streamingu mapy
    /// </summary>
    /// <param name="method"></param>
    /// <param name="notification"></param>
    private async Task SendStreamingRequestNotification(string method, MapEventNotification notification)
    {
        // A null notification or an empty user id drops the event with no error, for all five
        // public methods.
        if (notification != null && notification.UserId != Guid.Empty)
        {
            await HubContext.Clients.User(notification.UserId.ToString()).SendAsync(method, notification);
        }
    }
}
