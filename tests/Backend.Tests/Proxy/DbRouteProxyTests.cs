using System.Net;
using DomainServices.Contracts.Administration.GeoPortal;
using Interfaces.Administration.GeoPortal;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Hosting.Server;
using Microsoft.AspNetCore.Hosting.Server.Features;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.DependencyInjection;
using MiviZo.Proxy;

namespace Backend.Tests.Proxy;

[Collection(ServerCollection.Name)]
public class DbRouteProxyTests(ServerFixture server)
{
    [Fact]
    public async Task Request_under_geoserver_is_proxied_to_the_server_address_saved_in_the_site_settings()
    {
        // The GeoServer stand-in: a Kestrel on 127.0.0.1 that answers with the path it was asked for.
        var builder = WebApplication.CreateSlimBuilder();
        builder.WebHost.UseUrls("http://127.0.0.1:0");
        await using var geoServer = builder.Build();
        geoServer.Run(context => context.Response.WriteAsync("geo " + context.Request.Path + context.Request.QueryString));
        await geoServer.StartAsync();
        var geoAddress = geoServer.Services.GetRequiredService<IServer>().Features.Get<IServerAddressesFeature>().Addresses.First();

        // As the GeoPORTAL admin page saves it: the setting goes to the database, then the proxy reloads.
        await server.InSite(services => services.GetRequiredService<IGeoPortalSettingService>()
            .Upsert(new GeoPortalInputContract { ServerUrl = geoAddress + "/geoserver", ServerType = "2", UserName = "admin", Password = "geo", PasswordChanged = true }));
        server.WebHost.Services.GetRequiredService<IProxyReload>().Reload();

        using var client = new HttpClient { BaseAddress = server.BaseAddress };
        var response = await client.GetAsync("/geoserver/wms?service=WMS&request=GetCapabilities");

        Assert.Equal(HttpStatusCode.OK, response.StatusCode);
        Assert.Equal("geo /geoserver/wms?service=WMS&request=GetCapabilities", await response.Content.ReadAsStringAsync());
    }
}
