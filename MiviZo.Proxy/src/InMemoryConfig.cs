/*
 * Fixed snapshot of routes, clusters and a change token handed to the proxy. Each rebuild creates
 * a new instance instead of changing this one.
 */
using Microsoft.Extensions.Primitives;
using Yarp.ReverseProxy.Configuration;

namespace MiviZo.Proxy
{
    internal sealed class InMemoryConfig(
        IReadOnlyList<RouteConfig> routes,
        IReadOnlyList<ClusterConfig> clusters,
        IChangeToken changeToken) : IProxyConfig
    {
        public IReadOnlyList<RouteConfig> Routes { get; } = routes;
        public IReadOnlyList<ClusterConfig> Clusters { get; } = clusters;
        public IChangeToken ChangeToken { get; } = changeToken;
    }
}
