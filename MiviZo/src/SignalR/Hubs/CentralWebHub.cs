using MiviZo.SignalR.Abstracts;
using MiviZo.SignalR.Abstracts.TopicHandlers;
using Microsoft.AspNetCore.Authorization;

namespace MiviZo.SignalR.Hubs;

/// <summary>
/// The web client's hub on /hubs/central: clients subscribe to "/central/..." topics, which the
/// notifiers send to; topics that need options or rights go through the registered topic handlers.
/// </summary>
[Authorize]
public class CentralWebHub : TopicHub
{
    public CentralWebHub(IHubSubscriptionStore store, IEnumerable<ITopicHandler> handlers) : base(store, handlers.ToList())
    {
    }
}
