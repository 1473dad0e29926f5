using MiviZo.Proxy;

namespace Backend.Tests.Proxy;

public class ProxyModuleTests
{
    [Fact]
    public void GeoServer_address_gives_the_geoserver_route_to_the_server_root()
    {
        var (route, cluster) = ProxyModule.Build(" http://127.0.0.1:8080/GeoServer/ ");

        Assert.Equal("/geoserver/{**catch-all}", route.Match.Path);
        Assert.Equal(route.ClusterId, cluster.ClusterId);
        Assert.Equal("http://127.0.0.1:8080/", cluster.Destinations["geo"].Address);
    }

    [Theory]
    [InlineData(null)]
    [InlineData("  ")]
    public void Missing_address_disables_the_route(string address)
    {
        var (route, cluster) = ProxyModule.Build(address);

        Assert.Null(route);
        Assert.Null(cluster);
    }
}
