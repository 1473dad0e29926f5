using System.Buffers.Binary;
using System.IO.Compression;
using System.Text;
using Common.Exceptions;
using Common.Logging;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Configuration;
using MiviZo.OfflineMapsServer.Dto;
using MiviZo.OfflineMapsServer.Exceptions;
using MiviZo.OfflineMapsServer.Services;
using MiviZo.OfflineMapsServer.Services.Providers.OfflineMap;
using MiviZo.OfflineMapsServer.Services.Providers.OfflineMap.Image;
using MiviZo.OfflineMapsServer.Services.Providers.OfflineMapLayer;

namespace Backend.Tests.Maps;

public class OfflineMapsProcessingTests : IDisposable
{
    private static readonly IConfiguration Configuration = new ConfigurationBuilder().Build();
    private readonly string dir = Directory.CreateTempSubdirectory("offline-maps-tests").FullName;

    public void Dispose() => Directory.Delete(dir, true);

    private sealed class NullLogger : ILogger
    {
        public void Error(string message) { }
        public void Error(Exception exception, string additionalMessage = "", params object[] args) { }
        public string ErrorWithId(Exception exception, Guid? siteId = null, string additionalMessage = "") => string.Empty;
        public string ErrorWithId(Exception exception, string message, params object[] args) => string.Empty;
        public void Request(HttpRequest request, string requestBody, long responseMilliseconds, string responseBody, int responseBodySize, int responseBodySizeAfterTruncate) { }
        public void ApiRequest(HttpRequest request, string requestBody, long responseMilliseconds, string responseBody, int responseBodySize, int responseBodySizeAfterTruncate) { }
        public void LogClientError(ClientErrorData clientErrorData) { }
        public void Info(string message) { }
        public void SyncInfo(string message) { }
        public void WorkflowInfo(string message) { }
        public void Performance(string message) { }
        public void ActiveDirectoryInfo(string message, Exception exception = null) { }
        public void Obfuscation(string message) { }
        public void CacheInfo(string message, params object[] args) { }
        public void CacheDebug(string message, params object[] args) { }
    }

    [Fact]
    public async Task Tile_package_reports_its_extent_and_serves_tiles_from_its_bundle()
    {
        var tile = Encoding.ASCII.GetBytes("tile-0-2-1");
        var path = WriteTilePackage(dir, wkid: 102100, tile, row: 1, column: 2);
        var provider = new OfflineMapProviderTpk(Configuration);

        var item = await provider.CreateItemInstanceAsync("site", "map.tpk", path, new OfflineMapsServerProcessingResultDto());
        var extent = await provider.GetOfflineMapExtentAsync("site", item);

        Assert.Equal(102100, extent.SpatialReferenceWkid);
        Assert.Equal((1000d, 2000d, 3000d, 4000d), (extent.XMin, extent.YMin, extent.XMax, extent.YMax));
        Assert.Equal(tile, provider.GetTile("site", item, 0, 2, 1));
        Assert.Null(provider.GetTile("site", item, 0, 0, 0));
    }

    [Fact]
    public async Task Tile_package_without_spatial_reference_is_refused()
    {
        var path = WriteTilePackage(dir, wkid: 0, Encoding.ASCII.GetBytes("tile"), row: 0, column: 0);
        var provider = new OfflineMapProviderTpk(Configuration);

        await Assert.ThrowsAsync<OfflineMapsServerException>(
            () => provider.ProcessFileAsync(ProcessingItem(path)));
    }

    [Fact]
    public async Task Shapefile_layer_is_written_as_feature_collection_into_the_processed_directory()
    {
        var path = WriteShapefile(withProjection: true);
        var item = ProcessingItem(path);

        await new OfflineMapLayerProviderShp(Configuration).ProcessFileAsync(item);

        Assert.Equal("ProcessedShp.json", item.ProcessingResultFileDto.BaseDirectoryRelativePath);
        var json = await File.ReadAllTextAsync(Path.Combine(item.FileProcessedDirectoryPath, "ProcessedShp.json"));
        Assert.Contains("\"geometry\":{\"x\":10,\"y\":50,\"spatialReference\":{\"wkid\":4326}}", json);
        Assert.Contains("\"attributes\":{\"NAME\":\"Alpha\",\"NUM\":42}", json);
    }

    [Fact]
    public async Task Shapefile_without_projection_is_a_client_error()
    {
        var path = WriteShapefile(withProjection: false);

        await Assert.ThrowsAsync<OfflineMapsServerClientException>(
            () => new OfflineMapLayerProviderShp(Configuration).ProcessFileAsync(ProcessingItem(path)));
    }

    [Fact]
    public async Task Pdf_static_map_is_cut_into_tiles_that_are_served_as_webp()
    {
        var path = Path.Combine(dir, "plan.pdf");
        await File.WriteAllBytesAsync(path, OnePagePdf());
        var item = ProcessingItem(path);
        var service = new StaticMapService(new NullLogger());

        await service.ProcessStaticMapPdfFile(item);

        // A 200x100 pt page is scaled to 8192 px and padded to a square: levels 0 to 5.
        Assert.True(File.Exists(Path.Combine(item.FileProcessedDirectoryPath, "p12", "tiles", "5", "31", "31.png")));
        var tile = service.GetTile(item.FileProcessedDirectoryPath, 0, 0, 0);
        Assert.Equal("RIFF", Encoding.ASCII.GetString(tile, 0, 4));
        Assert.Equal("WEBP", Encoding.ASCII.GetString(tile, 8, 4));
    }

    [Fact]
    public async Task Unreadable_image_upload_is_deleted_with_its_processed_directory()
    {
        var path = Path.Combine(dir, "broken.png");
        await File.WriteAllBytesAsync(path, Encoding.ASCII.GetBytes("not an image"));
        var item = ProcessingItem(path);

        await new StaticMapService(new NullLogger()).ProcessStaticMapImageFile(item);

        Assert.False(File.Exists(path));
        Assert.False(Directory.Exists(item.FileProcessedDirectoryPath));
    }

    [Fact]
    public void Part_files_of_an_upload_leave_out_those_of_an_upload_whose_name_ends_with_its_name()
    {
        var paths = new OfflineMapsServerPathsService(new ConfigurationBuilder().AddInMemoryCollection(new Dictionary<string, string?>
        {
            ["OfflineMapsServer:BasePath"] = Path.Combine(dir, "base"), ["OfflineMapsServer:BaseTempPath"] = Path.Combine(dir, "tmp"),
            ["OfflineMapsServer:MapsSubDirectory"] = "Maps", ["OfflineMapsServer:MapsProcessedSubDirectory"] = "Processed",
            ["OfflineMapsServer:MapLayersSubDirectory"] = "Layers", ["OfflineMapsServer:MapLayersProcessedSubDirectory"] = "Processed",
        }).Build());
        foreach (var (name, part) in new[] { ("map.tpk", 2), ("map.tpk", 1), ("mymap.tpk", 1) })
            File.WriteAllText(paths.GetMapPartFilePath("S", name, part), name);

        Assert.Equal([paths.GetMapPartFilePath("S", "map.tpk", 1), paths.GetMapPartFilePath("S", "map.tpk", 2)], paths.GetMapPartFilesPaths("S", "map.tpk"));
    }

    private OfflineMapsServerProcessingItemDto ProcessingItem(string fileToProcess)
    {
        var processed = Directory.CreateDirectory(Path.Combine(dir, "processed", Path.GetFileName(fileToProcess))).FullName;
        var temp = Directory.CreateDirectory(Path.Combine(dir, "temp", Path.GetFileName(fileToProcess))).FullName;
        return new OfflineMapsServerProcessingItemDto("site", processed, temp, fileToProcess, new OfflineMapsServerProcessingResultFileDto());
    }

    /// <summary> A tile package with one level-0 compact cache bundle (bundlx index + bundle) holding one tile. </summary>
    internal static string WriteTilePackage(string dir, int wkid, byte[] tile, int row, int column)
    {
        var spatialReference = wkid == 0 ? string.Empty : $"<SpatialReference><WKID>{wkid}</WKID></SpatialReference>";
        var conf = $"<CacheInfo><TileCacheInfo>{spatialReference}</TileCacheInfo><CacheStorageInfo><PacketSize>128</PacketSize></CacheStorageInfo></CacheInfo>";
        var cdi = $"<EnvelopeN><XMin>1000</XMin><YMin>2000</YMin><XMax>3000</XMax><YMax>4000</YMax>{spatialReference}</EnvelopeN>";

        var bundle = new MemoryStream();
        bundle.Write(new byte[60]);
        long offset = bundle.Position;
        bundle.Write(BitConverter.GetBytes(tile.Length));
        bundle.Write(tile);

        var index = new byte[16 + 5 * 128 * 128 + 16];
        var offsetBytes = BitConverter.GetBytes(offset);
        Array.Copy(offsetBytes, 0, index, 16 + 5 * (column * 128 + row), 5);

        var path = Path.Combine(dir, $"map{wkid}.tpk");
        using var zip = ZipFile.Open(path, ZipArchiveMode.Create);
        Add(zip, "v101/Layers/conf.xml", Encoding.UTF8.GetBytes(conf));
        Add(zip, "v101/Layers/conf.cdi", Encoding.UTF8.GetBytes(cdi));
        Add(zip, "v101/Layers/_alllayers/L00/R0000C0000.bundle", bundle.ToArray());
        Add(zip, "v101/Layers/_alllayers/L00/R0000C0000.bundlx", index);
        return path;
    }

    private static void Add(ZipArchive zip, string name, byte[] content)
    {
        using var stream = zip.CreateEntry(name, CompressionLevel.NoCompression).Open();
        stream.Write(content);
    }

    /// <summary> Two WGS84 points with a NAME and a NUM attribute. </summary>
    private string WriteShapefile(bool withProjection)
    {
        var path = Path.Combine(dir, "points.shp");
        var records = new MemoryStream();
        var points = new[] { (10.0, 50.0), (11.5, 48.25) };
        for (int i = 0; i < points.Length; i++)
        {
            records.Write(BigEndian(i + 1));
            records.Write(BigEndian(10));
            records.Write(BitConverter.GetBytes(1));
            records.Write(BitConverter.GetBytes(points[i].Item1));
            records.Write(BitConverter.GetBytes(points[i].Item2));
        }

        var header = new MemoryStream();
        header.Write(BigEndian(9994));
        header.Write(new byte[20]);
        header.Write(BigEndian((int)((100 + records.Length) / 2)));
        header.Write(BitConverter.GetBytes(1000));
        header.Write(BitConverter.GetBytes(1));
        header.Write(new byte[64]);
        header.Write(records.ToArray());
        File.WriteAllBytes(path, header.ToArray());

        var dbf = new MemoryStream();
        dbf.Write(new byte[] { 3, 126, 1, 1 });
        dbf.Write(BitConverter.GetBytes(2));
        dbf.Write(BitConverter.GetBytes((short)(32 + 2 * 32 + 1)));
        dbf.Write(BitConverter.GetBytes((short)16));
        dbf.Write(new byte[20]);
        dbf.Write(Field("NAME", 'C', 10));
        dbf.Write(Field("NUM", 'N', 5));
        dbf.WriteByte(0x0D);
        dbf.Write(Encoding.ASCII.GetBytes(" Alpha        42 Beta          7"));
        File.WriteAllBytes(Path.ChangeExtension(path, ".dbf"), dbf.ToArray());

        if (withProjection)
        {
            File.WriteAllText(Path.ChangeExtension(path, ".prj"),
                "GEOGCS[\"GCS_WGS_1984\",DATUM[\"D_WGS_1984\",SPHEROID[\"WGS_1984\",6378137.0,298.257223563]],PRIMEM[\"Greenwich\",0.0],UNIT[\"Degree\",0.0174532925199433]]");
        }

        return path;
    }

    private static byte[] Field(string name, char type, byte length)
    {
        var field = new byte[32];
        Encoding.ASCII.GetBytes(name).CopyTo(field, 0);
        field[11] = (byte)type;
        field[16] = length;
        return field;
    }

    private static byte[] BigEndian(int value)
    {
        var bytes = new byte[4];
        BinaryPrimitives.WriteInt32BigEndian(bytes, value);
        return bytes;
    }

    /// <summary> One 200 x 100 pt page with a filled rectangle. </summary>
    private static byte[] OnePagePdf()
    {
        const string content = "1 0 0 rg 10 10 50 50 re f";
        var objects = new[]
        {
            "<< /Type /Catalog /Pages 2 0 R >>",
            "<< /Type /Pages /Kids [3 0 R] /Count 1 >>",
            "<< /Type /Page /Parent 2 0 R /MediaBox [0 0 200 100] /Contents 4 0 R >>",
            $"<< /Length {content.Length} >>\nstream\n{content}\nendstream"
        };

        var pdf = new StringBuilder("%PDF-1.4\n");
        var offsets = new List<int>();
        for (int i = 0; i < objects.Length; i++)
        {
            offsets.Add(pdf.Length);
            pdf.Append($"{i + 1} 0 obj\n{objects[i]}\nendobj\n");
        }

        int xref = pdf.Length;
        pdf.Append($"xref\n0 {objects.Length + 1}\n0000000000 65535 f \n");
        foreach (var offset in offsets)
        {
            pdf.Append($"{offset:D10} 00000 n \n");
        }

        pdf.Append($"trailer\n<< /Size {objects.Length + 1} /Root 1 0 R >>\nstartxref\n{xref}\n%%EOF\n");
        return Encoding.ASCII.GetBytes(pdf.ToString());
    }
}
