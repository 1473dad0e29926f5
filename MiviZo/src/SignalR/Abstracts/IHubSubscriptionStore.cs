/*
 * Contract tracking which connection ids belong to which groups, with per-connection removal and
 * lookup of topics by prefix.
 */
namespace MiviZo.SignalR.Abstracts;

public interface IHubSubscriptionStore
{
    void Add(string connectionId, string group);
    void Remove(string connectionId, string group);
    IReadOnlyCollection<string> RemoveAll(string connectionId);
    IReadOnlyCollection<string> GetAllConnections(string group);

    IReadOnlyList<string> GetAllTopicsWithPrefix(string prefix);
}
