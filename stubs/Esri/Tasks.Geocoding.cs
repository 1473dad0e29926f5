// Stand-in for Esri ArcGIS Runtime (not served by NuGet here): an online locator task that asks an ArcGIS
// geocode service (REST findAddressCandidates) for address candidates, located in WGS84.
using System.Globalization;
using System.Text.Json;
using Esri.ArcGISRuntime.Geometry;

namespace Esri.ArcGISRuntime.Tasks.Geocoding
{
    public class GeocodeResult
    {
        internal GeocodeResult(string label, double score, MapPoint displayLocation, IReadOnlyDictionary<string, object> attributes)
        {
            Label = label;
            Score = score;
            DisplayLocation = displayLocation;
            Attributes = attributes;
        }

        public string Label { get; }

        public double Score { get; }

        public MapPoint DisplayLocation { get; }

        public IReadOnlyDictionary<string, object> Attributes { get; }
    }

    public sealed class LocatorTask : IDisposable
    {
        private static readonly HttpClient SharedClient = new HttpClient();

        private LocatorTask(Uri uri)
        {
            Uri = uri;
        }

        public Uri Uri { get; }

        public static Task<LocatorTask> CreateAsync(Uri uri)
        {
            ArgumentNullException.ThrowIfNull(uri);
            return Task.FromResult(new LocatorTask(uri));
        }

        public async Task<IReadOnlyList<GeocodeResult>> GeocodeAsync(string searchText)
        {
            var url = Uri.AbsoluteUri.TrimEnd('/') + "/findAddressCandidates?f=json&outSR=4326&outFields=*&SingleLine="
                      + Uri.EscapeDataString(searchText ?? string.Empty);

            using var response = await SharedClient.GetAsync(url);
            response.EnsureSuccessStatusCode();
            using var json = JsonDocument.Parse(await response.Content.ReadAsStringAsync());
            var root = json.RootElement;

            if (root.TryGetProperty("error", out var error))
            {
                var message = error.TryGetProperty("message", out var m) ? m.GetString() : "Geocode request failed.";
                throw new HttpRequestException(message);
            }

            var results = new List<GeocodeResult>();
            if (!root.TryGetProperty("candidates", out var candidates) || candidates.ValueKind != JsonValueKind.Array)
            {
                return results;
            }

            var sr = SpatialReference.Wgs84;
            if (root.TryGetProperty("spatialReference", out var srElement) && srElement.TryGetProperty("wkid", out var wkid))
            {
                sr = SpatialReference.Create(wkid.GetInt32());
            }

            foreach (var candidate in candidates.EnumerateArray())
            {
                MapPoint location = null;
                if (candidate.TryGetProperty("location", out var l) && l.TryGetProperty("x", out var x) && l.TryGetProperty("y", out var y)
                    && x.ValueKind == JsonValueKind.Number && y.ValueKind == JsonValueKind.Number)
                {
                    location = new MapPoint(x.GetDouble(), y.GetDouble(), sr);
                }

                var attributes = new Dictionary<string, object>();
                if (candidate.TryGetProperty("attributes", out var a) && a.ValueKind == JsonValueKind.Object)
                {
                    foreach (var property in a.EnumerateObject())
                    {
                        attributes[property.Name] = property.Value.ValueKind switch
                        {
                            JsonValueKind.Number => property.Value.GetDouble(),
                            JsonValueKind.String => property.Value.GetString(),
                            JsonValueKind.True => true,
                            JsonValueKind.False => false,
                            _ => null
                        };
                    }
                }

                results.Add(new GeocodeResult(
                    candidate.TryGetProperty("address", out var address) ? address.GetString() : null,
                    candidate.TryGetProperty("score", out var score) && score.ValueKind == JsonValueKind.Number ? score.GetDouble() : 0,
                    location,
                    attributes));
            }

            return results;
        }

        public void Dispose()
        {
        }
    }
}
