// Stand-in for Esri ArcGIS Runtime (not served by NuGet here): the geometry types the project reads, their
// Esri JSON form, and a real projection between WGS84 (4326) and Web Mercator (3857/102100/102113/900913).
using System.Globalization;
using System.Text;

namespace Esri.ArcGISRuntime
{
    public enum LoadStatus
    {
        Loaded = 0,
        Loading = 1,
        FailedToLoad = 2,
        NotLoaded = 3
    }
}

namespace Esri.ArcGISRuntime.Geometry
{
    public sealed class SpatialReference : IEquatable<SpatialReference>
    {
        private SpatialReference(int wkid)
        {
            Wkid = wkid;
        }

        public int Wkid { get; }

        public static SpatialReference Wgs84 { get; } = new SpatialReference(4326);

        public static SpatialReference WebMercator { get; } = new SpatialReference(3857);

        public static SpatialReference Create(int wkid) => new SpatialReference(wkid);

        internal bool IsGeographicWgs84 => Wkid == 4326;

        internal bool IsWebMercator => Wkid is 3857 or 102100 or 102113 or 900913;

        public bool Equals(SpatialReference other) => other is not null && other.Wkid == Wkid;

        public override bool Equals(object obj) => Equals(obj as SpatialReference);

        public override int GetHashCode() => Wkid;

        internal void AppendJson(StringBuilder sb)
        {
            sb.Append("\"spatialReference\":{\"wkid\":").Append(Wkid.ToString(CultureInfo.InvariantCulture)).Append('}');
        }
    }

    public abstract class Geometry
    {
        protected Geometry(SpatialReference spatialReference)
        {
            SpatialReference = spatialReference;
        }

        public SpatialReference SpatialReference { get; }

        public abstract bool HasZ { get; }

        /// <summary> Esri JSON of the geometry (x/y for points, "paths" for polylines, "rings" for polygons). </summary>
        public string ToJson()
        {
            var sb = new StringBuilder();
            WriteJson(sb);
            return sb.ToString();
        }

        internal void WriteJson(StringBuilder sb)
        {
            sb.Append('{');
            WriteBody(sb);
            if (HasZ)
            {
                sb.Append(",\"hasZ\":true");
            }

            if (SpatialReference != null)
            {
                sb.Append(',');
                SpatialReference.AppendJson(sb);
            }

            sb.Append('}');
        }

        internal abstract void WriteBody(StringBuilder sb);

        internal abstract Geometry ProjectTo(SpatialReference target);

        internal static string Num(double value) => value.ToString("R", CultureInfo.InvariantCulture);
    }

    public sealed class MapPoint : Geometry
    {
        public MapPoint(double x, double y, SpatialReference spatialReference = null) : base(spatialReference)
        {
            X = x;
            Y = y;
            Z = double.NaN;
        }

        public MapPoint(double x, double y, double z, SpatialReference spatialReference = null) : base(spatialReference)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public double X { get; }

        public double Y { get; }

        public double Z { get; }

        public override bool HasZ => !double.IsNaN(Z);

        internal override void WriteBody(StringBuilder sb)
        {
            sb.Append("\"x\":").Append(Num(X)).Append(",\"y\":").Append(Num(Y));
            if (HasZ)
            {
                sb.Append(",\"z\":").Append(Num(Z));
            }
        }

        internal void WriteCoordinates(StringBuilder sb)
        {
            sb.Append('[').Append(Num(X)).Append(',').Append(Num(Y));
            if (HasZ)
            {
                sb.Append(',').Append(Num(Z));
            }

            sb.Append(']');
        }

        internal override Geometry ProjectTo(SpatialReference target)
        {
            var (x, y) = GeometryEngine.ProjectXY(X, Y, SpatialReference, target);
            return HasZ ? new MapPoint(x, y, Z, target) : new MapPoint(x, y, target);
        }
    }

    public sealed class Envelope : Geometry
    {
        public Envelope(double xMin, double yMin, double xMax, double yMax, SpatialReference spatialReference = null) : base(spatialReference)
        {
            XMin = Math.Min(xMin, xMax);
            XMax = Math.Max(xMin, xMax);
            YMin = Math.Min(yMin, yMax);
            YMax = Math.Max(yMin, yMax);
        }

        public double XMin { get; }

        public double YMin { get; }

        public double XMax { get; }

        public double YMax { get; }

        public override bool HasZ => false;

        internal override void WriteBody(StringBuilder sb)
        {
            sb.Append("\"xmin\":").Append(Num(XMin)).Append(",\"ymin\":").Append(Num(YMin))
              .Append(",\"xmax\":").Append(Num(XMax)).Append(",\"ymax\":").Append(Num(YMax));
        }

        internal override Geometry ProjectTo(SpatialReference target)
        {
            var (x1, y1) = GeometryEngine.ProjectXY(XMin, YMin, SpatialReference, target);
            var (x2, y2) = GeometryEngine.ProjectXY(XMax, YMax, SpatialReference, target);
            return new Envelope(x1, y1, x2, y2, target);
        }
    }

    /// <summary> One path of a polyline or one ring of a polygon. </summary>
    public sealed class ReadOnlyPart
    {
        public ReadOnlyPart(IEnumerable<MapPoint> points)
        {
            Points = points.ToList();
        }

        public IReadOnlyList<MapPoint> Points { get; }
    }

    public abstract class Multipart : Geometry
    {
        protected Multipart(IEnumerable<ReadOnlyPart> parts, SpatialReference spatialReference) : base(spatialReference)
        {
            Parts = parts.ToList();
        }

        public IReadOnlyList<ReadOnlyPart> Parts { get; }

        public override bool HasZ => Parts.Any(p => p.Points.Any(x => x.HasZ));

        protected void WriteParts(StringBuilder sb, string name)
        {
            sb.Append('"').Append(name).Append("\":[");
            for (int i = 0; i < Parts.Count; i++)
            {
                if (i > 0)
                {
                    sb.Append(',');
                }

                sb.Append('[');
                var points = Parts[i].Points;
                for (int j = 0; j < points.Count; j++)
                {
                    if (j > 0)
                    {
                        sb.Append(',');
                    }

                    points[j].WriteCoordinates(sb);
                }

                sb.Append(']');
            }

            sb.Append(']');
        }

        protected IEnumerable<ReadOnlyPart> ProjectParts(SpatialReference target) =>
            Parts.Select(p => new ReadOnlyPart(p.Points.Select(x => (MapPoint)x.ProjectTo(target))));
    }

    public sealed class Polyline : Multipart
    {
        public Polyline(IEnumerable<ReadOnlyPart> parts, SpatialReference spatialReference = null) : base(parts, spatialReference)
        {
        }

        internal override void WriteBody(StringBuilder sb) => WriteParts(sb, "paths");

        internal override Geometry ProjectTo(SpatialReference target) => new Polyline(ProjectParts(target), target);
    }

    public sealed class Polygon : Multipart
    {
        public Polygon(IEnumerable<ReadOnlyPart> parts, SpatialReference spatialReference = null) : base(parts, spatialReference)
        {
        }

        internal override void WriteBody(StringBuilder sb) => WriteParts(sb, "rings");

        internal override Geometry ProjectTo(SpatialReference target) => new Polygon(ProjectParts(target), target);
    }

    public sealed class Multipoint : Geometry
    {
        public Multipoint(IEnumerable<MapPoint> points, SpatialReference spatialReference = null) : base(spatialReference)
        {
            Points = points.ToList();
        }

        public IReadOnlyList<MapPoint> Points { get; }

        public override bool HasZ => Points.Any(x => x.HasZ);

        internal override void WriteBody(StringBuilder sb)
        {
            sb.Append("\"points\":[");
            for (int i = 0; i < Points.Count; i++)
            {
                if (i > 0)
                {
                    sb.Append(',');
                }

                Points[i].WriteCoordinates(sb);
            }

            sb.Append(']');
        }

        internal override Geometry ProjectTo(SpatialReference target) =>
            new Multipoint(Points.Select(x => (MapPoint)x.ProjectTo(target)), target);
    }

    public static class GeometryEngine
    {
        private const double EarthRadius = 6378137.0;
        private const double MaxLatitude = 85.0511287798066;

        /// <summary>
        /// Projects a geometry to another spatial reference. Only WGS84 and Web Mercator are known here;
        /// any other pair throws, as nothing else is needed by the callers.
        /// </summary>
        public static Geometry Project(Geometry geometry, SpatialReference outputSpatialReference)
        {
            if (geometry == null || outputSpatialReference == null || geometry.SpatialReference == null
                || geometry.SpatialReference.Equals(outputSpatialReference))
            {
                return geometry;
            }

            return geometry.ProjectTo(outputSpatialReference);
        }

        internal static (double X, double Y) ProjectXY(double x, double y, SpatialReference from, SpatialReference to)
        {
            if (from == null || to == null || from.Wkid == to.Wkid || (from.IsWebMercator && to.IsWebMercator))
            {
                return (x, y);
            }

            if (from.IsGeographicWgs84 && to.IsWebMercator)
            {
                var lat = Math.Max(-MaxLatitude, Math.Min(MaxLatitude, y));
                var mx = EarthRadius * x * Math.PI / 180.0;
                var my = EarthRadius * Math.Log(Math.Tan(Math.PI / 4.0 + lat * Math.PI / 360.0));
                return (mx, my);
            }

            if (from.IsWebMercator && to.IsGeographicWgs84)
            {
                var lon = x / EarthRadius * 180.0 / Math.PI;
                var lat = (2.0 * Math.Atan(Math.Exp(y / EarthRadius)) - Math.PI / 2.0) * 180.0 / Math.PI;
                return (lon, lat);
            }

            throw new NotSupportedException($"Projection from wkid {from.Wkid} to wkid {to.Wkid} is not supported.");
        }
    }
}
