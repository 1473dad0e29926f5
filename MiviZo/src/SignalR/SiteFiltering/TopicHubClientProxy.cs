/*
 * Sends to topic groups from outside a hub, optionally scoped to a site. A non-empty site id
 * prefixes each normalized topic as "site:{siteId}:/topic", while Guid.Empty leaves topics bare.
 */
using MiviZo.SignalR.Abstracts;
using Microsoft.AspNetCore.SignalR;
using System;
using System.Collections.Immutable;
using System.Linq;

namespace MiviZo.SignalR.SiteFiltering;

public class TopicHubClientProxy
{
    private readonly IHubContext<BaseHub> _hubContext;
    private readonly Guid _siteId;

    public TopicHubClientProxy(IHubContext<BaseHub> hubContext, Guid siteId)
    {
        _hubContext = hubContext;
        _siteId = siteId;
    }

    /// <summary>
    /// With includeAncestors, a message on "/a/b" goes to groups "/a" and "/a/b", so subscribers of
    /// a parent topic also receive it; without it, only the exact group is targeted.
    /// </summary>
    public IClientProxy Group(string topic, bool includeAncestors = true)
    {
        topic = TopicHelpers.Normalize(topic);
        if (includeAncestors)
        {
            var chain = TopicHelpers.AncestorsInclusive(topic); // already normalized
            if (_siteId != Guid.Empty)
                chain = chain.Select(t => $"site:{_siteId}:{t}").ToImmutableList();
            return _hubContext.Clients.Groups(chain);
        }
        else
        {
            if (_siteId != Guid.Empty)
                topic = $"site:{_siteId}:{topic}";
            return _hubContext.Clients.Group(topic);
        }
    }

    public IClientProxy Groups(params string[] topics)
    {
        if (_siteId != Guid.Empty)
            topics = topics.Select(t => $"site:{_siteId}:{TopicHelpers.Normalize(t)}").ToArray();
        else
            topics = topics.Select(TopicHelpers.Normalize).ToArray();
        return _hubContext.Clients.Groups(topics);
    }

    /// <summary>
    /// Targets a user directly, with no topic or site prefix.
    /// </summary>
    public IClientProxy User(string userId)
    {
        return _hubContext.Clients.User(userId);
    }
}
