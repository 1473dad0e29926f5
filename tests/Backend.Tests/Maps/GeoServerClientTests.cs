using System.Linq.Expressions;
using System.Net;
using System.Text;
using DomainServices.Contracts.Administration.CxdfImport;
using DomainServices.Contracts.Administration.GeoPortal;
using DomainServices.Settings.Core.Interfaces;
using DomainServices.Settings.Shared;
using DomainServices.Settings.Sites;
using Interfaces.Administration.GeoPortal;
using Microsoft.Extensions.Configuration;
using MiviZo.GeoPORTAL;
using MiviZo.GeoPORTAL.GeoServerServices;

namespace Backend.Tests.Maps;

public class GeoServerClientTests
{
    private const string Server = "http://geoserver.test/geoserver";

    /// <summary> GeoServer REST answers by method and path; every request is recorded. </summary>
    private sealed class FakeGeoServer : HttpMessageHandler, IHttpClientFactory
    {
        public Dictionary<string, string> Responses { get; } = new();
        public List<(string Method, string Path, string Body)> Requests { get; } = [];

        public HttpClient CreateClient(string name) => new(this, disposeHandler: false);

        protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            var path = request.RequestUri!.PathAndQuery.Substring("/geoserver".Length);
            var body = request.Content == null ? null : await request.Content.ReadAsStringAsync(cancellationToken);
            Requests.Add((request.Method.Method, path, body));

            return Responses.TryGetValue($"{request.Method.Method} {path}", out var json)
                ? new HttpResponseMessage(HttpStatusCode.OK) { Content = new StringContent(json, Encoding.UTF8, "application/json") }
                : new HttpResponseMessage(request.Method == HttpMethod.Get ? HttpStatusCode.NotFound : HttpStatusCode.OK);
        }
    }

    private sealed class Settings : IGeoPortalSettingService, ISiteSettingsProvider
    {
        public Task<GeoPortalFormContract> GetAsync() =>
            Task.FromResult(new GeoPortalFormContract(new OGCServerSetting { ServerUrl = Server, UserName = "admin" }));
        public Task<DomainServices.Contracts.Common.OperationResultContract> Upsert(GeoPortalInputContract addOrEditContract) => throw new NotSupportedException();
        public Task<IList<GeoPortalImportContract>> GetEntitesToExport(List<Guid> entityIds = null) => throw new NotSupportedException();

        public Task<TValue> GetValueAsync<TValue>(Expression<Func<SiteSettings, IReadableSetting<TValue>>> settingSelector) => Task.FromResult(default(TValue));
        public Task<TValue> GetValueAsync<TValue>(Guid id, Expression<Func<SiteSettings, IModifiableSetting<TValue>>> settingSelector) => throw new NotSupportedException();
        public Task SetValueAsync<TValue>(Expression<Func<SiteSettings, IWriteableSetting<TValue>>> settingSelector, TValue value) => throw new NotSupportedException();
        public Task SetValueAsync<TValue>(Guid id, Expression<Func<SiteSettings, IModifiableSetting<TValue>>> settingSelector, TValue value) => throw new NotSupportedException();
    }

    private static GeoServerContextFactory Factory(FakeGeoServer server)
    {
        var settings = new Settings();
        return new GeoServerContextFactory(settings, server, settings, new ConfigurationBuilder().Build());
    }

    [Fact]
    public async Task Layers_of_a_workspace_are_read_with_the_details_of_their_resource()
    {
        var server = new FakeGeoServer();
        server.Responses["GET /rest/workspaces/ws/layers.json"] = """{"layers":{"layer":[{"name":"roads"}]}}""";
        server.Responses["GET /rest/workspaces/ws/layers/roads.json"] =
            """{"layer":{"name":"roads","type":"VECTOR","defaultStyle":{"name":"roads"},"resource":{"href":"http://internal:8080/geoserver/rest/workspaces/ws/datastores/OSMPackage/featuretypes/roads.json"}}}""";
        server.Responses["GET /rest/workspaces/ws/datastores/OSMPackage/featuretypes/roads.json"] =
            """{"featureType":{"title":"Roads","store":{"name":"ws:OSMPackage"},"latLonBoundingBox":{"minx":1,"miny":2,"maxx":3,"maxy":4},"metadata":{"entry":[{"@key":"isBasemap","$":"True"}]}}}""";

        var layer = Assert.Single(await new LayerService(Factory(server)).GetLayers("ws"));

        Assert.Equal(("ws:roads", "Roads", "roads", "1,2,3,4"), (layer.FullName, layer.Title, layer.DefaultStyle, layer.BoundingBox));
        Assert.True(layer.IsBasemap);
        Assert.True(layer.IsSystemDefault);
        Assert.True(layer.CanWFS);
    }

    [Fact]
    public async Task Basemap_flag_is_written_into_the_resource_metadata_keeping_the_other_entries()
    {
        var server = new FakeGeoServer();
        server.Responses["GET /rest/workspaces/ws/layers/roads.json"] =
            """{"layer":{"resource":{"href":"http://internal/geoserver/rest/workspaces/ws/datastores/s/featuretypes/roads.json"}}}""";
        server.Responses["GET /rest/workspaces/ws/datastores/s/featuretypes/roads.json"] =
            """{"featureType":{"metadata":{"entry":{"@key":"cachingEnabled","$":"false"}}}}""";

        await new LayerService(Factory(server)).UpdateLayerMetadata("ws", "roads", "isBasemap", "True");

        var put = Assert.Single(server.Requests, r => r.Method == "PUT");
        Assert.Equal("/rest/workspaces/ws/datastores/s/featuretypes/roads.json", put.Path);
        Assert.Equal("""{"featureType":{"metadata":{"entry":[{"@key":"cachingEnabled","$":"false"},{"@key":"isBasemap","$":"True"}]}}}""", put.Body);
    }

    [Fact]
    public async Task Deleting_a_layer_also_deletes_its_resource_so_the_name_can_be_published_again()
    {
        var server = new FakeGeoServer();
        server.Responses["GET /rest/workspaces/ws/layers/carto_water.json"] =
            """{"layer":{"resource":{"href":"http://internal/geoserver/rest/workspaces/ws/datastores/OSMPackage/featuretypes/carto_water.json"}}}""";

        await new LayerService(Factory(server)).DeleteLayer("ws", "carto_water");

        Assert.Equal(
            ["/rest/workspaces/ws/layers/carto_water?recurse=true", "/rest/workspaces/ws/datastores/OSMPackage/featuretypes/carto_water.json?recurse=true"],
            server.Requests.Where(r => r.Method == "DELETE").Select(r => r.Path));
    }

    [Fact]
    public async Task A_layer_gets_the_style_named_like_it_and_keeps_its_style_when_there_is_none()
    {
        var server = new FakeGeoServer();
        var styles = new StyleService(Factory(server));

        await styles.SetLayerStyle("ws", "carto_water", ["carto_roads", "carto_water"]);
        await styles.SetLayerStyle("ws", "carto_rails", ["carto_roads", "carto_water"]);

        var put = Assert.Single(server.Requests);
        Assert.Equal(("PUT", "/rest/workspaces/ws/layers/carto_water"), (put.Method, put.Path));
        Assert.Equal("""{"layer":{"defaultStyle":{"name":"carto_water","workspace":"ws"}}}""", put.Body);
    }

    [Fact]
    public async Task An_existing_workspace_is_not_created_again()
    {
        var server = new FakeGeoServer();
        server.Responses["GET /rest/workspaces/ws.json"] = """{"workspace":{"name":"ws"}}""";

        await new WorkspaceService(Factory(server)).CreateWorkspace("ws");

        Assert.DoesNotContain(server.Requests, r => r.Method == "POST");
    }

    [Fact]
    public async Task A_wms_store_without_layers_is_listed_with_none()
    {
        var server = new FakeGeoServer();
        server.Responses["GET /rest/workspaces/ws/wmsstores"] = """{"wmsStores":{"wmsStore":[{"name":"osm","href":"http://internal:8080/geoserver/rest/workspaces/ws/wmsstores/osm.json"}]}}""";
        server.Responses["GET /rest/workspaces/ws/wmsstores/osm.json"] = """{"wmsStore":{"name":"osm","type":"WMS","wmslayers":"http://geoserver.test/geoserver/rest/workspaces/ws/wmsstores/osm/wmslayers.json"}}""";
        server.Responses["GET /rest/workspaces/ws/wmsstores/osm/wmslayers.json"] = """{"wmsLayers":""}""";

        var store = Assert.Single(await new StoreService(Factory(server), new LayerService(Factory(server))).GetWMSStores("ws"));

        Assert.Equal(("osm", "WMS"), (store.Name, store.Type));
        Assert.Empty(store.CreatedLayers);
    }

    [Fact]
    public async Task Deleting_a_geopackage_store_deletes_its_file_named_by_a_file_uri()
    {
        var file = Path.GetTempFileName();
        var server = new FakeGeoServer();
        server.Responses["GET /rest/workspaces/ws/datastores/pkg.json"] =
            """{"dataStore":{"connectionParameters":{"entry":[{"@key":"database","$":"file://""" + file + "\"}]}}}";

        await new StoreService(Factory(server), new LayerService(Factory(server))).DeleteStores("ws", [new() { Name = "pkg", Type = "GeoPackage" }]);

        Assert.False(File.Exists(file));
    }
}
