/*
 * Abstract hub that lets clients join topic groups and keeps the subscription store in step with
 * SignalR group membership. Connections are aborted unless the user is authenticated and carries a
 * non-empty value for the system claim type. Clients either Subscribe to a raw topic or call
 * CreateSubscription, where the injected handlers turn a topic plus options into a group.
 * Unsubscribe and disconnects remove entries from the store.
 */
using System;
using System.Collections.Generic;
using MiviZo.SignalR.Abstracts.TopicHandlers;
using Microsoft.AspNetCore.SignalR;
using System.Security.Claims;
using System.Threading.Tasks;

namespace MiviZo.SignalR.Abstracts;

public abstract class TopicHub : BaseHub
{
    private readonly IHubSubscriptionStore _store;
    private readonly List<ITopicHandler> _handlers;
    protected TopicHub(IHubSubscriptionStore store, List<ITopicHandler> handlers = null!) : base()
    {
        _store = store;
        _handlers = handlers;
    }
    /// <summary>
    /// Hides the base Groups so every group call in this hub goes through SitedGroupManager and is
    /// normalized.
    /// </summary>
    protected SitedGroupManager Groups => new SitedGroupManager(base.Groups, base.Context);
    public override Task OnConnectedAsync() 
    {
        // Check if user is authenticated
        if (Context.User?.Identity == null || Context.User.Identity.IsAuthenticated == false)
        {
            Context.Abort();
            return Task.CompletedTask;
        }

        var sessionId = Context.User.FindFirst("http://schemas.xmlsoap.org/ws/2005/05/identity/claims/system");
        
        if (sessionId == null || string.IsNullOrWhiteSpace(sessionId.Value))
        {
            Context.Abort();
            return Task.CompletedTask;
        }

        return base.OnConnectedAsync();
    }
    public async Task Subscribe(string topic)
    {
        topic = TopicHelpers.Normalize(topic);
        _store.Add(Context.ConnectionId, topic);
        await Groups.AddToGroupAsync(Context.ConnectionId, topic);
    }
    /// <summary>
    /// Handlers are tried in list order, and the first that accepts decides the group, which is
    /// returned as "topic" for the client to use. A null handler list, or no accepting handler,
    /// aborts the connection and returns null.
    /// </summary>
    public async Task<object?> CreateSubscription(string topic, Dictionary<string, object> options)
    {
        topic = TopicHelpers.Normalize(topic);
        if (_handlers == null)
        {
            Context.Abort();
            return null;
        }

        foreach (var handler in _handlers)
        {
            if (!handler.TrySubscribe(topic, options, out var group))
                continue;
            _store.Add(Context.ConnectionId, group!);
            await Groups.AddToGroupAsync(Context.ConnectionId, group!);
            return new
            {
                success = true,
                topic = group
            };
        }

        Context.Abort();
        return null;
    }
    public async Task Unsubscribe(string topic)
    {
        topic = TopicHelpers.Normalize(topic);
        _store.Remove(Context.ConnectionId, topic);
        await Groups.RemoveFromGroupAsync(Context.ConnectionId, topic);
    }
    public override Task OnDisconnectedAsync(Exception exception)
    {
        _store.RemoveAll(Context.ConnectionId); 
        return base.OnDisconnectedAsync(exception);
    }
}
