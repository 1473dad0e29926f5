/*
 * Canonical topic formatting shared by the store, the group manager, the hubs and the client
 * proxy.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace MiviZo.SignalR.Abstracts;

public static class TopicHelpers
{
    /// <summary>
    /// Turns backslashes into slashes, trims, and ensures one leading slash with no trailing ones,
    /// so " a\b/ " becomes "/a/b". Case and doubled inner slashes are kept, and "/" alone becomes
    /// an empty string.
    /// </summary>
    public static string Normalize(string topic)
    {
        if (string.IsNullOrWhiteSpace(topic)) 
            throw new ArgumentException("topic is required");

        topic = topic.Replace('\\', '/').Trim();
        if (!topic.StartsWith("/")) topic = "/" + topic;
        topic = topic.TrimEnd('/');
        return topic;
    }

    /// <summary>
    /// Lists every prefix of the topic: "/a/b/c" yields "/a", "/a/b" and "/a/b/c", with empty
    /// segments skipped.
    /// </summary>
    public static IReadOnlyList<string> AncestorsInclusive(string topic)
    {
        topic = Normalize(topic);
        var parts = topic.Trim('/').Split('/', StringSplitOptions.RemoveEmptyEntries);
        var res = new List<string>(parts.Length);
        for (var i = 0; i < parts.Length; i++)
            res.Add("/" + string.Join("/", parts.Take(i + 1)));
        return res;
    }
}
