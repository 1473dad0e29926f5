// Stand-in for Esri ArcGIS Runtime (not served by NuGet here): a KML reader (KML and KMZ files) that builds the
// node tree the project walks (documents, folders, placemarks with WGS84 geometry).
using System.Globalization;
using System.IO.Compression;
using System.Xml.Linq;
using Esri.ArcGISRuntime.Geometry;

namespace Esri.ArcGISRuntime.Ogc
{
    public enum KmlGraphicType
    {
        None = 0,
        Point = 1,
        Polyline = 2,
        Polygon = 3,
        ExtrudedPoint = 4,
        ExtrudedPolyline = 5,
        ExtrudedPolygon = 6,
        Model = 7,
        MultiGeometry = 8
    }

    public class KmlStyle
    {
        internal KmlStyle(string id, string url)
        {
            Id = id;
            StyleUrl = url;
        }

        public string Id { get; }

        public string StyleUrl { get; }
    }

    public abstract class KmlNode
    {
        public string Name { get; internal set; }

        public string Description { get; internal set; }

        public KmlStyle Style { get; internal set; }
    }

    public abstract class KmlContainer : KmlNode
    {
        public IReadOnlyList<KmlNode> ChildNodes { get; internal set; } = Array.Empty<KmlNode>();
    }

    public class KmlDocument : KmlContainer
    {
    }

    public class KmlFolder : KmlContainer
    {
    }

    public class KmlPlacemark : KmlNode
    {
        public Geometry.Geometry Geometry { get; internal set; }

        public KmlGraphicType GraphicType { get; internal set; }

        public IDictionary<string, object> Attributes { get; } = new Dictionary<string, object>();
    }

    public class KmlDataset
    {
        public KmlDataset(Uri uri)
        {
            Source = uri;
        }

        public Uri Source { get; }

        public LoadStatus LoadStatus { get; private set; } = LoadStatus.NotLoaded;

        public Exception LoadError { get; private set; }

        public IReadOnlyList<KmlNode> RootNodes { get; private set; } = Array.Empty<KmlNode>();

        public async Task LoadAsync()
        {
            if (LoadStatus == LoadStatus.Loaded)
            {
                return;
            }

            LoadStatus = LoadStatus.Loading;
            try
            {
                var document = await ReadDocumentAsync(Source.LocalPath);
                var root = document.Root ?? throw new InvalidDataException("KML file has no root element.");
                RootNodes = root.Elements().Select(ReadNode).Where(n => n != null).ToList();
                LoadStatus = LoadStatus.Loaded;
            }
            catch (Exception ex)
            {
                LoadError = ex;
                LoadStatus = LoadStatus.FailedToLoad;
                throw;
            }
        }

        private static async Task<XDocument> ReadDocumentAsync(string path)
        {
            var bytes = await File.ReadAllBytesAsync(path);
            // A KMZ is a zip (starts with "PK") whose first .kml entry holds the document.
            if (bytes.Length > 1 && bytes[0] == 'P' && bytes[1] == 'K')
            {
                using var zip = new ZipArchive(new MemoryStream(bytes), ZipArchiveMode.Read);
                var entry = zip.Entries.FirstOrDefault(e => e.FullName.EndsWith(".kml", StringComparison.OrdinalIgnoreCase))
                            ?? throw new InvalidDataException("KMZ file contains no .kml entry.");
                using var entryStream = entry.Open();
                return XDocument.Load(entryStream);
            }

            return XDocument.Load(new MemoryStream(bytes));
        }

        private static KmlNode ReadNode(XElement element)
        {
            KmlNode node;
            switch (element.Name.LocalName)
            {
                case "Document":
                    node = new KmlDocument { ChildNodes = ReadChildren(element) };
                    break;
                case "Folder":
                    node = new KmlFolder { ChildNodes = ReadChildren(element) };
                    break;
                case "Placemark":
                    node = ReadPlacemark(element);
                    break;
                default:
                    return null;
            }

            node.Name = Child(element, "name")?.Value;
            node.Description = Child(element, "description")?.Value;
            var styleUrl = Child(element, "styleUrl")?.Value;
            if (styleUrl != null)
            {
                node.Style = new KmlStyle(styleUrl.TrimStart('#'), styleUrl);
            }

            return node;
        }

        private static IReadOnlyList<KmlNode> ReadChildren(XElement element) =>
            element.Elements().Select(ReadNode).Where(n => n != null).ToList();

        private static KmlPlacemark ReadPlacemark(XElement element)
        {
            var placemark = new KmlPlacemark();

            foreach (var data in element.Descendants().Where(e => e.Name.LocalName == "Data"))
            {
                var key = (string)data.Attribute("name");
                if (key != null)
                {
                    placemark.Attributes[key] = Child(data, "value")?.Value;
                }
            }

            foreach (var data in element.Descendants().Where(e => e.Name.LocalName == "SimpleData"))
            {
                var key = (string)data.Attribute("name");
                if (key != null)
                {
                    placemark.Attributes[key] = data.Value;
                }
            }

            var geometryElement = element.Elements().FirstOrDefault(e => e.Name.LocalName is "Point" or "LineString" or "LinearRing" or "Polygon" or "MultiGeometry");
            if (geometryElement != null)
            {
                (placemark.Geometry, placemark.GraphicType) = ReadGeometry(geometryElement);
            }

            return placemark;
        }

        private static (Geometry.Geometry, KmlGraphicType) ReadGeometry(XElement element)
        {
            bool extruded = Child(element, "extrude")?.Value.Trim() == "1";
            var sr = SpatialReference.Wgs84;

            switch (element.Name.LocalName)
            {
                case "Point":
                {
                    var point = ReadCoordinates(element).FirstOrDefault();
                    return point == null
                        ? (null, KmlGraphicType.None)
                        : (point, extruded ? KmlGraphicType.ExtrudedPoint : KmlGraphicType.Point);
                }
                case "LineString":
                case "LinearRing":
                {
                    var line = new Polyline(new[] { new ReadOnlyPart(ReadCoordinates(element)) }, sr);
                    return (line, extruded ? KmlGraphicType.ExtrudedPolyline : KmlGraphicType.Polyline);
                }
                case "Polygon":
                {
                    var rings = element.Elements()
                        .Where(e => e.Name.LocalName is "outerBoundaryIs" or "innerBoundaryIs")
                        .Select(b => new ReadOnlyPart(ReadCoordinates(b)))
                        .ToList();
                    return (new Polygon(rings, sr), extruded ? KmlGraphicType.ExtrudedPolygon : KmlGraphicType.Polygon);
                }
                default:
                    // MultiGeometry: the parts are kept together as one polyline or polygon when they share a kind.
                    var parts = element.Elements().Select(ReadGeometry).Where(g => g.Item1 != null).ToList();
                    if (parts.Count > 0 && parts.All(p => p.Item1 is Polygon))
                    {
                        return (new Polygon(parts.SelectMany(p => ((Polygon)p.Item1).Parts), sr), KmlGraphicType.MultiGeometry);
                    }

                    if (parts.Count > 0 && parts.All(p => p.Item1 is Polyline))
                    {
                        return (new Polyline(parts.SelectMany(p => ((Polyline)p.Item1).Parts), sr), KmlGraphicType.MultiGeometry);
                    }

                    if (parts.Count > 0 && parts.All(p => p.Item1 is MapPoint))
                    {
                        return (new Multipoint(parts.Select(p => (MapPoint)p.Item1), sr), KmlGraphicType.MultiGeometry);
                    }

                    return (null, KmlGraphicType.MultiGeometry);
            }
        }

        /// <summary> Reads "lon,lat[,alt]" tuples, separated by whitespace, of the first coordinates element below. </summary>
        private static List<MapPoint> ReadCoordinates(XElement element)
        {
            var coordinates = element.Descendants().FirstOrDefault(e => e.Name.LocalName == "coordinates")?.Value ?? string.Empty;
            var points = new List<MapPoint>();
            foreach (var tuple in coordinates.Split((char[])null, StringSplitOptions.RemoveEmptyEntries))
            {
                var values = tuple.Split(',');
                if (values.Length < 2)
                {
                    continue;
                }

                double x = double.Parse(values[0], CultureInfo.InvariantCulture);
                double y = double.Parse(values[1], CultureInfo.InvariantCulture);
                points.Add(values.Length > 2 && values[2].Length > 0
                    ? new MapPoint(x, y, double.Parse(values[2], CultureInfo.InvariantCulture), SpatialReference.Wgs84)
                    : new MapPoint(x, y, SpatialReference.Wgs84));
            }

            return points;
        }

        private static XElement Child(XElement element, string localName) =>
            element.Elements().FirstOrDefault(e => e.Name.LocalName == localName);
    }
}
