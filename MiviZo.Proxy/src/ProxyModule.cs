/*
 * Turns one destination address into the single route and cluster the proxy serves, sending every
 * request under /geoserver to that destination. Build rejects blank input and normalises the
 * address first.
 */
using Yarp.ReverseProxy.Configuration;

namespace MiviZo.Proxy
{
    public class ProxyModule
    {
        /// <summary>
        /// RouteId and ClusterId must match the ClusterId set in GeoCluster for the route to
        /// resolve.
        /// </summary>
        public static RouteConfig? GeoRoute() =>
            new RouteConfig
            {
                RouteId = "geo-route",
                ClusterId = "geo-cluster",
                Match = new RouteMatch
                {
                    // Catch everything after /geoserver
                    Path = "/geoserver/{**catch-all}"
                }
            };

        public static ClusterConfig? GeoCluster(string? destinationAddress) =>
            new ClusterConfig
            {
                ClusterId = "geo-cluster",
                Destinations = new Dictionary<string, DestinationConfig>
                {
                    ["geo"] = new DestinationConfig
                    {
                        Address = destinationAddress
                    }
                }
            };

        public static (RouteConfig? route, ClusterConfig? cluster) Build(
            string? destinationAddress)
        {
            if (string.IsNullOrWhiteSpace(destinationAddress))
                return (null, null);

            var normalised = NormaliseDestination(destinationAddress);
            return (GeoRoute(), GeoCluster(normalised));
        }

        internal static string NormaliseDestination(string destinationAddress)
        {
            var trimmedAddress = destinationAddress.Trim();
            var trimmed = trimmedAddress.TrimEnd('/');
            if (trimmed.EndsWith("/geoserver", StringComparison.OrdinalIgnoreCase))
                trimmed = trimmed[..^"/geoserver".Length];

            return trimmed + "/";
        }
    }
}
