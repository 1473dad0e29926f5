/*
 * Contract giving a BaseHub-derived hub's client proxies, a site-scoped proxy, a per-user proxy,
 * and topic lookup by prefix.
 */
using MiviZo.SignalR.Abstracts;
using Microsoft.AspNetCore.SignalR;

namespace MiviZo.SignalR.SiteFiltering;

public interface ITopicHubContext<THub> where THub : BaseHub
{
    TopicHubClientProxy Clients { get; }
    TopicHubClientProxy SitedClients(Guid siteId);
    IClientProxy User(string userId);

    IReadOnlyList<string> GetAllTopicsWithPrefix(string prefix);
}
