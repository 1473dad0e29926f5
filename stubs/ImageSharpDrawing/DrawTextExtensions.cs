// Stand-in for SixLabors.ImageSharp.Drawing's DrawText (that package is not used here): only the overload the project
// calls. The text is laid out by SixLabors.Fonts' TextRenderer, its glyph outlines are flattened to polygons and filled
// with the non-zero winding rule, 4x4 samples a pixel for anti-aliasing, blended over the image in the given colour.
using System.Numerics;
using SixLabors.Fonts;
using SixLabors.ImageSharp.PixelFormats;
using SixLabors.ImageSharp.Processing;

namespace SixLabors.ImageSharp.Drawing.Processing
{
    public static class DrawTextExtensions
    {
        private const int SamplesPerAxis = 4;

        public static IImageProcessingContext DrawText(this IImageProcessingContext source, string text, Font font, Color color, PointF location)
        {
            if (string.IsNullOrEmpty(text))
                return source;

            var collector = new PolygonCollector();
            TextRenderer.RenderTextTo(collector, text, new TextOptions(font) { Origin = new Vector2(location.X, location.Y) });

            var size = source.GetCurrentSize();
            var coverage = Rasterize(collector.Polygons, size.Width, size.Height);
            var paint = color.ToPixel<Rgba32>().ToVector4();

            return source.ProcessPixelRowsAsVector4((row, start) =>
            {
                for (var i = 0; i < row.Length; i++)
                {
                    var a = paint.W * coverage[start.Y * size.Width + start.X + i];
                    if (a <= 0)
                        continue;

                    var p = row[i];
                    var outA = a + p.W * (1 - a);
                    var rgb = (new Vector3(paint.X, paint.Y, paint.Z) * a + new Vector3(p.X, p.Y, p.Z) * p.W * (1 - a)) / outA;
                    row[i] = new Vector4(rgb, outA);
                }
            });
        }

        private static float[] Rasterize(List<List<Vector2>> polygons, int width, int height)
        {
            var coverage = new float[width * height];
            var sampleWeight = 1f / (SamplesPerAxis * SamplesPerAxis);
            var crossings = new List<(float X, int Winding)>();

            for (var y = 0; y < height; y++)
            {
                for (var sy = 0; sy < SamplesPerAxis; sy++)
                {
                    var scanY = y + (sy + 0.5f) / SamplesPerAxis;
                    crossings.Clear();

                    foreach (var polygon in polygons)
                    {
                        for (var i = 0; i < polygon.Count; i++)
                        {
                            var a = polygon[i];
                            var b = polygon[(i + 1) % polygon.Count];
                            if (a.Y == b.Y || scanY < Math.Min(a.Y, b.Y) || scanY >= Math.Max(a.Y, b.Y))
                                continue;

                            var x = a.X + (scanY - a.Y) / (b.Y - a.Y) * (b.X - a.X);
                            crossings.Add((x, a.Y < b.Y ? 1 : -1));
                        }
                    }

                    if (crossings.Count == 0)
                        continue;

                    crossings.Sort((l, r) => l.X.CompareTo(r.X));

                    var winding = 0;
                    for (var c = 0; c < crossings.Count - 1; c++)
                    {
                        winding += crossings[c].Winding;
                        if (winding == 0)
                            continue;

                        FillSpan(coverage, y * width, width, crossings[c].X, crossings[c + 1].X, sampleWeight);
                    }
                }
            }

            return coverage;
        }

        private static void FillSpan(float[] coverage, int rowOffset, int width, float fromX, float toX, float sampleWeight)
        {
            for (var sx = 0; sx < SamplesPerAxis; sx++)
            {
                var offset = (sx + 0.5f) / SamplesPerAxis;
                var first = Math.Max(0, (int)Math.Ceiling(fromX - offset));
                var last = Math.Min(width - 1, (int)Math.Ceiling(toX - offset) - 1);
                for (var x = first; x <= last; x++)
                    coverage[rowOffset + x] += sampleWeight;
            }
        }

        /// <summary>Collects each glyph figure as a closed polygon, curves flattened to line segments.</summary>
        private sealed class PolygonCollector : IGlyphRenderer
        {
            private const int CurveSteps = 8;
            private List<Vector2> current;
            private Vector2 last;

            public List<List<Vector2>> Polygons { get; } = new();

            public void BeginText(in FontRectangle bounds) { }

            public void EndText() { }

            public bool BeginGlyph(in FontRectangle bounds, in GlyphRendererParameters parameters) => true;

            public void EndGlyph() { }

            public void BeginFigure() => current = new List<Vector2>();

            public void EndFigure()
            {
                if (current?.Count > 2)
                    Polygons.Add(current);
                current = null;
            }

            public void MoveTo(Vector2 point)
            {
                current ??= new List<Vector2>();
                current.Add(point);
                last = point;
            }

            public void LineTo(Vector2 point)
            {
                current.Add(point);
                last = point;
            }

            public void QuadraticBezierTo(Vector2 secondControlPoint, Vector2 point)
            {
                var start = last;
                for (var i = 1; i <= CurveSteps; i++)
                {
                    var t = (float)i / CurveSteps;
                    var u = 1 - t;
                    current.Add(u * u * start + 2 * u * t * secondControlPoint + t * t * point);
                }
                last = point;
            }

            public void CubicBezierTo(Vector2 secondControlPoint, Vector2 thirdControlPoint, Vector2 point)
            {
                var start = last;
                for (var i = 1; i <= CurveSteps; i++)
                {
                    var t = (float)i / CurveSteps;
                    var u = 1 - t;
                    current.Add(u * u * u * start + 3 * u * u * t * secondControlPoint + 3 * u * t * t * thirdControlPoint + t * t * t * point);
                }
                last = point;
            }

            public TextDecorations EnabledDecorations() => TextDecorations.None;

            public void SetDecoration(TextDecorations textDecorations, Vector2 start, Vector2 end, float thickness) { }
        }
    }
}
