/*
 * Handler contract: try turning a topic and options into a group name.
 */
namespace MiviZo.SignalR.Abstracts.TopicHandlers;

public interface ITopicHandler
{
    string HandlerPrefix { get; }
    bool TrySubscribe(string topic, Dictionary<string, object> options, out string group);
}
