using System.IO.Compression;
using Backend.Tests.RestApi;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.DependencyInjection;
using MiviZo.Controllers.Maps;
using Newtonsoft.Json.Linq;

namespace Backend.Tests.Maps;

/// <summary>
/// The map export of the program's container, behind the licence filter: map elements go through GDAL (Debian's
/// libgdal32) from Esri JSON to one GeoJSON file per layer, zipped.
/// </summary>
[Collection(RestApiHostCollection.Name)]
public class MapGdalControllerTests(RestApiHostFixture host)
{
    [Fact]
    public async Task Line_and_arrow_are_exported_as_GeoJSON_layers_with_their_coordinates()
    {
        using var scope = await host.NewSignedInRequest();
        // Keyed by MapToolEnum: 2 Line (a single feature), 5 Arrow (a list of features).
        var elements = JObject.Parse("""
            { "2": { "geometry": { "paths": [[[1000, 2000], [1500, 2500]]] } },
              "5": [{ "geometry": { "paths": [[[-300, 400], [700, -800]]] } }] }
            """);

        var export = await ActivatorUtilities.CreateInstance<MapGdalController>(scope.ServiceProvider).Export("GeoJSON", elements);

        using var zip = new ZipArchive(Assert.IsType<FileStreamResult>(export).FileStream);
        double[][] Coordinates(string layer)
        {
            using var reader = new StreamReader(Assert.Single(zip.Entries, e => e.Name == layer).Open());
            return JObject.Parse(reader.ReadToEnd())["features"].Single()["geometry"]["coordinates"].ToObject<double[][]>();
        }

        Assert.Equal([[1000, 2000], [1500, 2500]], Coordinates("Layer_Line.geojson"));
        Assert.Equal([[-300, 400], [700, -800]], Coordinates("Layer_Arrow.geojson"));
    }
}
