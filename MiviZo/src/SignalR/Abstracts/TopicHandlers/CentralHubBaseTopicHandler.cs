/*
 * Base for topic handlers under "/central/": TrySubscribe accepts only topics starting with
 * "/central/{HandlerPrefix}/", splits them into segments and drops the leading "central". It then
 * passes the rest, still headed by the handler prefix, to the subclass's Subscribe. A group the
 * subclass returns is re-rooted under "/central/", so "/logistic/stock/{id}" becomes
 * "/central/logistic/stock/{id}".
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace MiviZo.SignalR.Abstracts.TopicHandlers;

public abstract class CentralHubBaseTopicHandler : ITopicHandler
{
    private const string CentralPrefix = "central";
    public abstract string HandlerPrefix { get; }

    protected abstract bool Subscribe(List<string> topic, Dictionary<string, object> options, out string group);

    private bool CanHandleTopic(List<string> topicParts)
    {
        return topicParts.Count > 0 && topicParts[0].Equals(HandlerPrefix, StringComparison.OrdinalIgnoreCase);
    }

    private static List<string> GetHandlerParts(string topic)
    {
        var topicParts = topic.Trim('/').Split('/', StringSplitOptions.RemoveEmptyEntries).ToList();
        if (topicParts.Count <= 0) throw new ArgumentException("Invalid topic format");

        if (topicParts[0].Equals(CentralPrefix, StringComparison.OrdinalIgnoreCase))
        {
            topicParts.RemoveAt(0);
        }

        return topicParts;
    }

    /// <summary>
    /// TopicHub passes a normalized topic, which has no trailing slash, so a bare
    /// "/central/logistic" fails the prefix test; at least one segment after the handler prefix is
    /// needed.
    /// </summary>
    public bool TrySubscribe(string topic, Dictionary<string, object> options, out string group)
    {
        group = null!;

        // Only handle topics that start with /central/{HandlerPrefix}
        if (!topic.StartsWith($"/{CentralPrefix}/{HandlerPrefix}/", StringComparison.OrdinalIgnoreCase))
        {
            return false;
        }

        var topicParts = GetHandlerParts(topic);
        if (!CanHandleTopic(topicParts)) return false;
        var result = Subscribe(topicParts, options, out group);

        if (result && !string.IsNullOrWhiteSpace(group))
            group = "/central/" + group.Trim('/');

        return result;
    }
}
