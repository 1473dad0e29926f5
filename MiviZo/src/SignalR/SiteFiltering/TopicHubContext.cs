/*
 * Wraps a hub's IHubContext together with a subscription store, so notification code can send
 * through TopicHubClientProxy instances, send directly to one user, and look up stored topic names
 * by prefix.
 */
using MiviZo.SignalR.Abstracts;
using Microsoft.AspNetCore.SignalR;

namespace MiviZo.SignalR.SiteFiltering;

/// <summary>
/// Wrapper for <see cref="IHubContext{THub}"/> that exposes <see cref="TopicHubClientProxy"/>.
/// </summary>
public class TopicHubContext<THub> : ITopicHubContext<THub> where THub : BaseHub
{
    private readonly IHubContext<THub> _hubContext;
    private readonly IHubSubscriptionStore _store;

    public TopicHubContext(IHubContext<THub> hubContext,IHubSubscriptionStore store)
    {
        _hubContext = hubContext;
        _store = store;
    }

    /// <summary>
    /// A new proxy is built on every access; Clients passes Guid.Empty as the site id where
    /// SitedClients passes the caller's.
    /// </summary>
    public TopicHubClientProxy Clients => new(_hubContext,Guid.Empty);

    public TopicHubClientProxy SitedClients(Guid siteId)
    {
        return new TopicHubClientProxy(_hubContext,siteId);
    }

    public IClientProxy User(string userId)
    {
        return _hubContext.Clients.User(userId);
    }

    public IReadOnlyList<string> GetAllTopicsWithPrefix(string prefix)
    {
        return _store.GetAllTopicsWithPrefix(prefix);
    }
}
