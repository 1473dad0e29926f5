// Stand-in for Esri ArcGIS Runtime (not served by NuGet here): a tile package (.tpk/.tpkx) reader. It reads the
// cache description (conf.xml, conf.cdi or root.json), the full extent and tiles from compact cache bundles
// (version 1: .bundlx index + .bundle, version 2: indexed .bundle), and exploded caches.
using System.Globalization;
using System.IO.Compression;
using System.Text.Json;
using System.Xml.Linq;
using Esri.ArcGISRuntime.Geometry;

namespace Esri.ArcGISRuntime.Mapping
{
    public class TileCache
    {
        private const int DefaultPacketSize = 128;
        private int packetSize = DefaultPacketSize;

        public TileCache(string path)
        {
            Path = path;
        }

        public string Path { get; }

        public LoadStatus LoadStatus { get; private set; } = LoadStatus.NotLoaded;

        public Exception LoadError { get; private set; }

        public Envelope FullExtent { get; private set; }

        public SpatialReference SpatialReference { get; private set; }

        public Task LoadAsync()
        {
            if (LoadStatus == LoadStatus.Loaded)
            {
                return Task.CompletedTask;
            }

            LoadStatus = LoadStatus.Loading;
            try
            {
                using var zip = ZipFile.OpenRead(Path);
                var confXml = FindEntry(zip, "conf.xml");
                var rootJson = FindEntry(zip, "root.json");

                if (confXml != null)
                {
                    LoadFromConfXml(zip, confXml);
                }
                else if (rootJson != null)
                {
                    LoadFromRootJson(rootJson);
                }
                else
                {
                    throw new InvalidDataException("The tile package contains no cache description.");
                }

                LoadStatus = LoadStatus.Loaded;
            }
            catch (Exception ex)
            {
                LoadError = ex;
                LoadStatus = LoadStatus.FailedToLoad;
            }

            return Task.CompletedTask;
        }

        /// <summary> Raw bytes of one tile (image as stored in the cache); null when the cache has no such tile. </summary>
        public byte[] GetTileData(int level, int column, int row)
        {
            if (LoadStatus != LoadStatus.Loaded)
            {
                throw new InvalidOperationException("The tile cache is not loaded.", LoadError);
            }

            using var zip = ZipFile.OpenRead(Path);
            int rowBase = row / packetSize * packetSize;
            int columnBase = column / packetSize * packetSize;
            string levelFolder = "/L" + level.ToString("00", CultureInfo.InvariantCulture) + "/";
            string bundleName = levelFolder + "R" + rowBase.ToString("x4") + "C" + columnBase.ToString("x4");

            var bundle = FindEntryEndingWith(zip, bundleName + ".bundle");
            if (bundle != null)
            {
                var bundleIndex = FindEntryEndingWith(zip, bundleName + ".bundlx");
                return bundleIndex != null
                    ? ReadCompactV1(bundle, bundleIndex, row - rowBase, column - columnBase)
                    : ReadCompactV2(bundle, row - rowBase, column - columnBase);
            }

            // Exploded cache: Lxx/Rxxxxxxxx/Cxxxxxxxx.<format>
            string exploded = levelFolder + "R" + row.ToString("x8") + "/C" + column.ToString("x8") + ".";
            var tile = zip.Entries.FirstOrDefault(e => Normalize(e.FullName).Contains(exploded, StringComparison.OrdinalIgnoreCase));
            return tile == null ? null : ReadAll(tile);
        }

        private byte[] ReadCompactV1(ZipArchiveEntry bundle, ZipArchiveEntry bundleIndex, int rowInBundle, int columnInBundle)
        {
            // Index: 16-byte header, then one 5-byte offset per tile, column-major.
            long indexPosition = 16 + 5L * (columnInBundle * packetSize + rowInBundle);
            var offsetBytes = ReadRange(bundleIndex, indexPosition, 5);
            long offset = 0;
            for (int i = 4; i >= 0; i--)
            {
                offset = (offset << 8) | offsetBytes[i];
            }

            // Bundle: at that offset a 4-byte size, then the tile.
            var sizeBytes = ReadRange(bundle, offset, 4);
            int size = BitConverter.ToInt32(sizeBytes, 0);
            return size <= 0 ? null : ReadRange(bundle, offset + 4, size);
        }

        private byte[] ReadCompactV2(ZipArchiveEntry bundle, int rowInBundle, int columnInBundle)
        {
            // 64-byte header, then one 8-byte entry per tile, row-major: low 40 bits offset, high 24 bits size.
            long indexPosition = 64 + 8L * (rowInBundle * packetSize + columnInBundle);
            long value = BitConverter.ToInt64(ReadRange(bundle, indexPosition, 8), 0);
            long offset = value & 0xFFFFFFFFFFL;
            int size = (int)((ulong)value >> 40);
            return size <= 0 ? null : ReadRange(bundle, offset, size);
        }

        private void LoadFromConfXml(ZipArchive zip, ZipArchiveEntry confXml)
        {
            XDocument conf;
            using (var stream = confXml.Open())
            {
                conf = XDocument.Load(stream);
            }

            var wkid = ReadWkid(conf.Root?.Descendants().FirstOrDefault(e => e.Name.LocalName == "TileCacheInfo")) ?? 0;
            var packet = conf.Root?.Descendants().FirstOrDefault(e => e.Name.LocalName == "PacketSize")?.Value;
            packetSize = int.TryParse(packet, NumberStyles.Integer, CultureInfo.InvariantCulture, out var p) && p > 0 ? p : DefaultPacketSize;

            var cdi = FindEntry(zip, "conf.cdi");
            if (cdi != null)
            {
                XDocument cdiDocument;
                using (var stream = cdi.Open())
                {
                    cdiDocument = XDocument.Load(stream);
                }

                var root = cdiDocument.Root;
                var cdiWkid = ReadWkid(root) ?? wkid;
                SpatialReference = cdiWkid == 0 ? null : SpatialReference.Create(cdiWkid);
                FullExtent = new Envelope(Value(root, "XMin"), Value(root, "YMin"), Value(root, "XMax"), Value(root, "YMax"), SpatialReference);
            }
            else
            {
                SpatialReference = wkid == 0 ? null : SpatialReference.Create(wkid);
                var origin = conf.Root?.Descendants().FirstOrDefault(e => e.Name.LocalName == "TileOrigin");
                var x = origin == null ? 0 : Value(origin, "X");
                var y = origin == null ? 0 : Value(origin, "Y");
                FullExtent = new Envelope(x, -y, -x, y, SpatialReference);
            }
        }

        private void LoadFromRootJson(ZipArchiveEntry rootJson)
        {
            using var stream = rootJson.Open();
            using var json = JsonDocument.Parse(stream);
            var root = json.RootElement;

            int wkid = 0;
            if (root.TryGetProperty("spatialReference", out var sr))
            {
                wkid = sr.TryGetProperty("wkid", out var w) ? w.GetInt32() : 0;
            }

            if (root.TryGetProperty("tileInfo", out var tileInfo) && tileInfo.TryGetProperty("spatialReference", out var tileSr) && wkid == 0)
            {
                wkid = tileSr.TryGetProperty("wkid", out var w) ? w.GetInt32() : 0;
            }

            if (root.TryGetProperty("resourceInfo", out var resourceInfo) && resourceInfo.TryGetProperty("cacheInfo", out var cacheInfo)
                && cacheInfo.TryGetProperty("storageInfo", out var storageInfo) && storageInfo.TryGetProperty("packetSize", out var packet))
            {
                packetSize = packet.GetInt32();
            }

            SpatialReference = wkid == 0 ? null : SpatialReference.Create(wkid);
            if (root.TryGetProperty("fullExtent", out var extent) || root.TryGetProperty("initialExtent", out extent))
            {
                FullExtent = new Envelope(
                    extent.GetProperty("xmin").GetDouble(),
                    extent.GetProperty("ymin").GetDouble(),
                    extent.GetProperty("xmax").GetDouble(),
                    extent.GetProperty("ymax").GetDouble(),
                    SpatialReference);
            }
        }

        private static int? ReadWkid(XElement element)
        {
            if (element == null)
            {
                return null;
            }

            var sr = element.Descendants().FirstOrDefault(e => e.Name.LocalName == "SpatialReference");
            var wkid = sr?.Elements().FirstOrDefault(e => e.Name.LocalName == "WKID")?.Value;
            return int.TryParse(wkid, NumberStyles.Integer, CultureInfo.InvariantCulture, out var value) ? value : null;
        }

        private static double Value(XElement element, string localName) =>
            double.Parse(element.Elements().First(e => e.Name.LocalName == localName).Value, CultureInfo.InvariantCulture);

        private static string Normalize(string entryName) => "/" + entryName.Replace('\\', '/');

        private static ZipArchiveEntry FindEntry(ZipArchive zip, string fileName) =>
            zip.Entries.Where(e => e.Name.Equals(fileName, StringComparison.OrdinalIgnoreCase))
                       .OrderBy(e => e.FullName.Length)
                       .FirstOrDefault();

        private static ZipArchiveEntry FindEntryEndingWith(ZipArchive zip, string suffix) =>
            zip.Entries.FirstOrDefault(e => Normalize(e.FullName).EndsWith(suffix, StringComparison.OrdinalIgnoreCase));

        private static byte[] ReadAll(ZipArchiveEntry entry)
        {
            using var stream = entry.Open();
            using var memory = new MemoryStream();
            stream.CopyTo(memory);
            return memory.ToArray();
        }

        /// <summary> Reads count bytes at position of a zip entry (seeking where the entry stream allows it). </summary>
        private static byte[] ReadRange(ZipArchiveEntry entry, long position, int count)
        {
            using var stream = entry.Open();
            if (stream.CanSeek)
            {
                stream.Position = position;
            }
            else
            {
                var skip = new byte[81920];
                long remaining = position;
                while (remaining > 0)
                {
                    int read = stream.Read(skip, 0, (int)Math.Min(skip.Length, remaining));
                    if (read == 0)
                    {
                        throw new EndOfStreamException();
                    }

                    remaining -= read;
                }
            }

            var buffer = new byte[count];
            stream.ReadExactly(buffer, 0, count);
            return buffer;
        }
    }
}
