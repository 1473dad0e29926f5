// Stand-in for Esri ArcGIS Runtime (not served by NuGet here): a shapefile table (.shp geometry, .dbf attributes,
// .prj spatial reference), feature queries and the Esri JSON of a feature collection.
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
using Esri.ArcGISRuntime.Geometry;

namespace Esri.ArcGISRuntime.Data
{
    public class Feature
    {
        internal Feature(Geometry.Geometry geometry, IDictionary<string, object> attributes)
        {
            Geometry = geometry;
            Attributes = attributes;
        }

        public Geometry.Geometry Geometry { get; }

        public IDictionary<string, object> Attributes { get; }
    }

    public class QueryParameters
    {
        public SpatialReference OutSpatialReference { get; set; }

        /// <summary> Maximum number of features returned; 0 means all. </summary>
        public int MaxFeatures { get; set; }
    }

    public class FeatureQueryResult : IEnumerable<Feature>
    {
        private readonly IReadOnlyList<Feature> features;

        internal FeatureQueryResult(IReadOnlyList<Feature> features, IReadOnlyList<string> fieldNames, SpatialReference spatialReference)
        {
            this.features = features;
            FieldNames = fieldNames;
            SpatialReference = spatialReference;
        }

        internal IReadOnlyList<string> FieldNames { get; }

        internal SpatialReference SpatialReference { get; }

        public IEnumerator<Feature> GetEnumerator() => features.GetEnumerator();

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class FeatureCollectionTable
    {
        public FeatureCollectionTable(FeatureQueryResult queryResult)
        {
            Features = queryResult.ToList();
            FieldNames = queryResult.FieldNames;
            SpatialReference = queryResult.SpatialReference;
        }

        internal IReadOnlyList<Feature> Features { get; }

        internal IReadOnlyList<string> FieldNames { get; }

        internal SpatialReference SpatialReference { get; }

        internal string GeometryType => Features.Select(f => f.Geometry).FirstOrDefault(g => g != null) switch
        {
            MapPoint => "esriGeometryPoint",
            Multipoint => "esriGeometryMultipoint",
            Polyline => "esriGeometryPolyline",
            Polygon => "esriGeometryPolygon",
            _ => "esriGeometryNull"
        };
    }

    public class FeatureCollection
    {
        public FeatureCollection(IEnumerable<FeatureCollectionTable> tables)
        {
            Tables = tables.ToList();
        }

        public IReadOnlyList<FeatureCollectionTable> Tables { get; }

        /// <summary> Esri JSON of the collection: one layer (layerDefinition + featureSet) for each table. </summary>
        public string ToJson()
        {
            var sb = new StringBuilder();
            sb.Append("{\"layers\":[");
            for (int t = 0; t < Tables.Count; t++)
            {
                var table = Tables[t];
                if (t > 0)
                {
                    sb.Append(',');
                }

                sb.Append("{\"layerDefinition\":{\"geometryType\":\"").Append(table.GeometryType).Append("\",\"fields\":[");
                for (int i = 0; i < table.FieldNames.Count; i++)
                {
                    if (i > 0)
                    {
                        sb.Append(',');
                    }

                    sb.Append("{\"name\":").Append(JsonString(table.FieldNames[i])).Append(",\"alias\":").Append(JsonString(table.FieldNames[i])).Append('}');
                }

                sb.Append("]},\"featureSet\":{\"geometryType\":\"").Append(table.GeometryType).Append('"');
                if (table.SpatialReference != null)
                {
                    sb.Append(',');
                    table.SpatialReference.AppendJson(sb);
                }

                sb.Append(",\"features\":[");
                for (int i = 0; i < table.Features.Count; i++)
                {
                    var feature = table.Features[i];
                    if (i > 0)
                    {
                        sb.Append(',');
                    }

                    sb.Append('{');
                    if (feature.Geometry != null)
                    {
                        sb.Append("\"geometry\":");
                        feature.Geometry.WriteJson(sb);
                        sb.Append(',');
                    }

                    sb.Append("\"attributes\":{");
                    bool first = true;
                    foreach (var attribute in feature.Attributes)
                    {
                        if (!first)
                        {
                            sb.Append(',');
                        }

                        first = false;
                        sb.Append(JsonString(attribute.Key)).Append(':').Append(JsonValue(attribute.Value));
                    }

                    sb.Append("}}");
                }

                sb.Append("]}}");
            }

            sb.Append("]}");
            return sb.ToString();
        }

        private static string JsonValue(object value) => value switch
        {
            null => "null",
            bool b => b ? "true" : "false",
            double d => double.IsFinite(d) ? d.ToString("R", CultureInfo.InvariantCulture) : "null",
            long l => l.ToString(CultureInfo.InvariantCulture),
            DateTime dt => new DateTimeOffset(DateTime.SpecifyKind(dt, DateTimeKind.Utc)).ToUnixTimeMilliseconds().ToString(CultureInfo.InvariantCulture),
            _ => JsonString(Convert.ToString(value, CultureInfo.InvariantCulture))
        };

        private static string JsonString(string value) => System.Text.Json.JsonSerializer.Serialize(value);
    }

    public class ShapefileFeatureTable
    {
        private List<Feature> features;
        private List<string> fieldNames;

        private ShapefileFeatureTable(string path)
        {
            Path = path;
        }

        public string Path { get; }

        public LoadStatus LoadStatus { get; private set; } = LoadStatus.NotLoaded;

        public Exception LoadError { get; private set; }

        public SpatialReference SpatialReference { get; private set; }

        public static async Task<ShapefileFeatureTable> OpenAsync(string path)
        {
            var table = new ShapefileFeatureTable(path);
            await table.LoadAsync();
            return table;
        }

        public Task LoadAsync()
        {
            if (LoadStatus == LoadStatus.Loaded)
            {
                return Task.CompletedTask;
            }

            LoadStatus = LoadStatus.Loading;
            try
            {
                var prjPath = System.IO.Path.ChangeExtension(Path, ".prj");
                var wkid = File.Exists(prjPath) ? WkidFromWkt(File.ReadAllText(prjPath)) : 0;
                SpatialReference = wkid == 0 ? null : SpatialReference.Create(wkid);

                var geometries = ShapeReader.ReadGeometries(Path, SpatialReference);
                var dbfPath = System.IO.Path.ChangeExtension(Path, ".dbf");
                var (names, rows) = File.Exists(dbfPath) ? DbfReader.Read(dbfPath) : (new List<string>(), new List<Dictionary<string, object>>());

                fieldNames = names;
                features = geometries.Select((g, i) => new Feature(g, i < rows.Count ? rows[i] : new Dictionary<string, object>())).ToList();
                LoadStatus = LoadStatus.Loaded;
            }
            catch (Exception ex)
            {
                LoadError = ex;
                LoadStatus = LoadStatus.FailedToLoad;
            }

            return Task.CompletedTask;
        }

        public Task<FeatureQueryResult> QueryFeaturesAsync(QueryParameters parameters)
        {
            if (LoadStatus != LoadStatus.Loaded)
            {
                throw new InvalidOperationException("The shapefile table is not loaded.", LoadError);
            }

            IEnumerable<Feature> result = features;
            if (parameters?.MaxFeatures > 0)
            {
                result = result.Take(parameters.MaxFeatures);
            }

            var outSr = parameters?.OutSpatialReference ?? SpatialReference;
            if (outSr != null && SpatialReference != null && !outSr.Equals(SpatialReference))
            {
                result = result.Select(f => new Feature(GeometryEngine.Project(f.Geometry, outSr), f.Attributes));
            }

            return Task.FromResult(new FeatureQueryResult(result.ToList(), fieldNames, outSr));
        }

        public void Close()
        {
            features = null;
            LoadStatus = LoadStatus.NotLoaded;
        }

        /// <summary> WKID of a .prj WKT: its EPSG authority code, else WGS84 or Web Mercator by name, else 0. </summary>
        internal static int WkidFromWkt(string wkt)
        {
            var authority = Regex.Matches(wkt, "AUTHORITY\\[\"EPSG\",\\s*\"?(\\d+)\"?\\]", RegexOptions.IgnoreCase);
            if (authority.Count > 0)
            {
                // The last AUTHORITY belongs to the outermost (PROJCS or GEOGCS) definition.
                return int.Parse(authority[authority.Count - 1].Groups[1].Value, CultureInfo.InvariantCulture);
            }

            var text = wkt.Trim();
            if (text.StartsWith("PROJCS", StringComparison.OrdinalIgnoreCase))
            {
                if (Regex.IsMatch(text, "Web_Mercator|Pseudo[-_ ]Mercator|Auxiliary_Sphere", RegexOptions.IgnoreCase))
                {
                    return 102100;
                }

                return 0;
            }

            if (text.StartsWith("GEOGCS", StringComparison.OrdinalIgnoreCase) && Regex.IsMatch(text, "WGS[ _]?(19)?84", RegexOptions.IgnoreCase))
            {
                return 4326;
            }

            return 0;
        }
    }

    /// <summary> Reads the records of an ESRI .shp file (point, multipoint, polyline and polygon shapes, with or without Z/M). </summary>
    internal static class ShapeReader
    {
        public static List<Geometry.Geometry> ReadGeometries(string path, SpatialReference sr)
        {
            var result = new List<Geometry.Geometry>();
            using var reader = new BinaryReader(File.OpenRead(path));
            var stream = reader.BaseStream;
            if (ReadBigEndianInt(reader) != 9994)
            {
                throw new InvalidDataException("Not a shapefile: " + path);
            }

            stream.Position = 24;
            long fileLength = ReadBigEndianInt(reader) * 2L;
            stream.Position = 100;

            while (stream.Position + 8 <= fileLength)
            {
                ReadBigEndianInt(reader); // record number
                int contentLength = ReadBigEndianInt(reader) * 2;
                long next = stream.Position + contentLength;
                int shapeType = reader.ReadInt32();
                result.Add(ReadShape(reader, shapeType, sr));
                stream.Position = next;
            }

            return result;
        }

        private static Geometry.Geometry ReadShape(BinaryReader reader, int shapeType, SpatialReference sr)
        {
            bool hasZ = shapeType is 11 or 13 or 15 or 18;
            switch (shapeType)
            {
                case 0:
                    return null;
                case 1:
                case 11:
                case 21:
                {
                    double x = reader.ReadDouble();
                    double y = reader.ReadDouble();
                    return hasZ ? new MapPoint(x, y, reader.ReadDouble(), sr) : new MapPoint(x, y, sr);
                }
                case 8:
                case 18:
                case 28:
                {
                    reader.BaseStream.Position += 32; // box
                    int count = reader.ReadInt32();
                    var xy = ReadPoints(reader, count);
                    var z = hasZ ? ReadZ(reader, count) : null;
                    return new Multipoint(ToPoints(xy, z, 0, count, sr), sr);
                }
                case 3:
                case 13:
                case 23:
                case 5:
                case 15:
                case 25:
                {
                    reader.BaseStream.Position += 32; // box
                    int numParts = reader.ReadInt32();
                    int numPoints = reader.ReadInt32();
                    var partStarts = new int[numParts];
                    for (int i = 0; i < numParts; i++)
                    {
                        partStarts[i] = reader.ReadInt32();
                    }

                    var xy = ReadPoints(reader, numPoints);
                    var z = hasZ ? ReadZ(reader, numPoints) : null;
                    var parts = new List<ReadOnlyPart>();
                    for (int i = 0; i < numParts; i++)
                    {
                        int end = i + 1 < numParts ? partStarts[i + 1] : numPoints;
                        parts.Add(new ReadOnlyPart(ToPoints(xy, z, partStarts[i], end, sr)));
                    }

                    return shapeType is 5 or 15 or 25 ? new Polygon(parts, sr) : new Polyline(parts, sr);
                }
                default:
                    throw new NotSupportedException("Unsupported shape type " + shapeType + ".");
            }
        }

        private static double[] ReadPoints(BinaryReader reader, int count)
        {
            var xy = new double[count * 2];
            for (int i = 0; i < xy.Length; i++)
            {
                xy[i] = reader.ReadDouble();
            }

            return xy;
        }

        private static double[] ReadZ(BinaryReader reader, int count)
        {
            reader.BaseStream.Position += 16; // z range
            var z = new double[count];
            for (int i = 0; i < count; i++)
            {
                z[i] = reader.ReadDouble();
            }

            return z;
        }

        private static IEnumerable<MapPoint> ToPoints(double[] xy, double[] z, int start, int end, SpatialReference sr)
        {
            for (int i = start; i < end; i++)
            {
                yield return z != null
                    ? new MapPoint(xy[2 * i], xy[2 * i + 1], z[i], sr)
                    : new MapPoint(xy[2 * i], xy[2 * i + 1], sr);
            }
        }

        private static int ReadBigEndianInt(BinaryReader reader)
        {
            var bytes = reader.ReadBytes(4);
            return (bytes[0] << 24) | (bytes[1] << 16) | (bytes[2] << 8) | bytes[3];
        }
    }

    /// <summary> Reads the records of a dBASE (.dbf) attribute file. </summary>
    internal static class DbfReader
    {
        public static (List<string> Names, List<Dictionary<string, object>> Rows) Read(string path)
        {
            using var reader = new BinaryReader(File.OpenRead(path));
            reader.ReadBytes(4); // version and date of last update
            int recordCount = reader.ReadInt32();
            int headerLength = reader.ReadInt16();
            int recordLength = reader.ReadInt16();
            reader.BaseStream.Position = 32;

            var fields = new List<(string Name, char Type, int Length, int Decimals)>();
            while (reader.BaseStream.Position < headerLength - 1)
            {
                var descriptor = reader.ReadBytes(32);
                if (descriptor[0] == 0x0D)
                {
                    break;
                }

                var name = Encoding.ASCII.GetString(descriptor, 0, 11).TrimEnd('\0', ' ');
                fields.Add((name, (char)descriptor[11], descriptor[16], descriptor[17]));
            }

            var encoding = Encoding.Latin1;
            var cpgPath = System.IO.Path.ChangeExtension(path, ".cpg");
            if (File.Exists(cpgPath) && File.ReadAllText(cpgPath).Trim().Equals("UTF-8", StringComparison.OrdinalIgnoreCase))
            {
                encoding = Encoding.UTF8;
            }

            var rows = new List<Dictionary<string, object>>(recordCount);
            reader.BaseStream.Position = headerLength;
            for (int r = 0; r < recordCount; r++)
            {
                var record = reader.ReadBytes(recordLength);
                if (record.Length < recordLength)
                {
                    break;
                }

                var row = new Dictionary<string, object>();
                int offset = 1; // deletion flag
                foreach (var field in fields)
                {
                    var raw = encoding.GetString(record, offset, field.Length).Trim('\0', ' ');
                    offset += field.Length;
                    row[field.Name] = ParseValue(raw, field.Type);
                }

                rows.Add(row);
            }

            return (fields.Select(f => f.Name).ToList(), rows);
        }

        private static object ParseValue(string raw, char type)
        {
            if (raw.Length == 0)
            {
                return null;
            }

            switch (type)
            {
                case 'N':
                case 'F':
                    if (long.TryParse(raw, NumberStyles.Integer, CultureInfo.InvariantCulture, out var l))
                    {
                        return l;
                    }

                    return double.TryParse(raw, NumberStyles.Float, CultureInfo.InvariantCulture, out var d) ? d : null;
                case 'L':
                    return raw[0] is 'T' or 't' or 'Y' or 'y';
                case 'D':
                    return DateTime.TryParseExact(raw, "yyyyMMdd", CultureInfo.InvariantCulture, DateTimeStyles.None, out var date) ? date : null;
                default:
                    return raw;
            }
        }
    }
}
