/*
 * Keeps connection subscriptions in memory as two mirrored indexes, topic to connections and
 * connection to topics, each inner ConcurrentDictionary used as a set whose byte values are
 * ignored. Add and Remove normalize the topic through TopicHelpers and update both indexes. Any
 * inner set left empty is dropped, so idle topics and connections leave no keys behind. RemoveAll
 * clears a whole connection by walking its own topic set, and the read methods return array
 * snapshots rather than live views.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;

namespace MiviZo.SignalR.Abstracts;

public class HubInMemorySubscriptionStore : IHubSubscriptionStore
{
    private readonly ConcurrentDictionary<string, ConcurrentDictionary<string, byte>> _topicToConns = new();
    private readonly ConcurrentDictionary<string, ConcurrentDictionary<string, byte>> _connToTopics = new();

    public void Add(string connectionId, string topic)
    {
        topic = TopicHelpers.Normalize(topic);
        _topicToConns.GetOrAdd(topic, _ => new()).TryAdd(connectionId, 0);
        _connToTopics.GetOrAdd(connectionId, _ => new()).TryAdd(topic, 0);
    }

    public void Remove(string connectionId, string topic)
    {
        topic = TopicHelpers.Normalize(topic);
        if (_topicToConns.TryGetValue(topic, out var conns))
        {
            conns.TryRemove(connectionId, out _);
            if (conns.IsEmpty) _topicToConns.TryRemove(topic, out _);
        }

        if (!_connToTopics.TryGetValue(connectionId, out var topics)) return;
        topics.TryRemove(topic, out _);
        if (topics.IsEmpty) _connToTopics.TryRemove(connectionId, out _);
    }

    public IReadOnlyCollection<string> RemoveAll(string connectionId)
    {
        if (!_connToTopics.TryRemove(connectionId, out var topics))
            return Array.Empty<string>();

        foreach (var t in topics.Keys)
        {
            if (!_topicToConns.TryGetValue(t, out var conns)) continue;
            conns.TryRemove(connectionId, out _);
            if (conns.IsEmpty) _topicToConns.TryRemove(t, out _);
        }

        return topics.Keys.ToArray();
    }

    public IReadOnlyCollection<string> GetAllConnections(string topic)
    {
        topic = TopicHelpers.Normalize(topic);

        return _topicToConns.TryGetValue(topic, out var conns)
            ? conns.Keys.ToArray()
            : Array.Empty<string>();
    }

    /// <summary>
    /// The prefix is not normalized and is matched case-insensitively against stored keys, which
    /// all begin with '/': "/central/logistic" matches, while "central/logistic" matches nothing.
    /// </summary>
    public IReadOnlyList<string> GetAllTopicsWithPrefix(string prefix)
    {
        return _topicToConns.Keys
            .Where(t => t.StartsWith(prefix, StringComparison.OrdinalIgnoreCase))
            .ToArray();
    }
}
