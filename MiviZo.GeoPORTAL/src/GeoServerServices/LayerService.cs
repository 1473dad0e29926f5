using MiviZo.GeoPORTAL.Contracts;
using System.Net.Http.Json;
using System.Text.Json;

namespace MiviZo.GeoPORTAL.GeoServerServices
{
    /// <summary>
    /// Layers and layer groups of a GeoServer workspace, read and written through the GeoServer REST API.
    /// </summary>
    public class LayerService
    {
        private readonly GeoServerContextFactory _factory;

        private const string MetadataIsBasemap = "isBasemap";

        public LayerService(GeoServerContextFactory factory)
        {
            _factory = factory;
        }

        /// <summary>
        /// Layers of one workspace, or of all workspaces when none is given.
        /// </summary>
        public async Task<List<GeoServerLayerContract>> GetLayers(string? workspace, GeoServerContext? context = null)
        {
            context ??= await _factory.CreateAsync();

            string url = string.IsNullOrWhiteSpace(workspace)
                ? $"{context.BaseUrl}/rest/layers.json"
                : $"{context.BaseUrl}/rest/workspaces/{workspace}/layers.json";

            var result = new List<GeoServerLayerContract>();
            var response = await context.Client.GetAsync(url);
            if (response.StatusCode == System.Net.HttpStatusCode.NotFound)
                return result;
            response.EnsureSuccessStatusCode();

            string json = await response.Content.ReadAsStringAsync();
            if (string.IsNullOrWhiteSpace(json) || json.TrimStart().StartsWith("<"))
                return result;

            using var doc = JsonDocument.Parse(json);
            if (!doc.RootElement.TryGetProperty("layers", out var layersNode) ||
                layersNode.ValueKind != JsonValueKind.Object ||
                !layersNode.TryGetProperty("layer", out var layers) ||
                layers.ValueKind != JsonValueKind.Array)
                return result;

            foreach (var item in layers.EnumerateArray())
            {
                string? name = item.TryGetProperty("name", out var nameProp) ? nameProp.GetString() : null;
                if (string.IsNullOrWhiteSpace(name))
                    continue;

                // Without a workspace the names come as "workspace:layer".
                string layerWorkspace = workspace;
                string layerName = name;
                int separator = name.IndexOf(':');
                if (separator > 0)
                {
                    layerWorkspace = name.Substring(0, separator);
                    layerName = name.Substring(separator + 1);
                }

                var layer = await GetLayer(layerWorkspace, layerName, context);
                if (layer != null)
                    result.Add(layer);
            }

            return result;
        }

        /// <summary>
        /// One layer with its resource details (title, abstract, bounding box, basemap flag); null when it does not exist.
        /// </summary>
        public async Task<GeoServerLayerContract?> GetLayer(string workspace, string layerName, GeoServerContext? context = null)
        {
            context ??= await _factory.CreateAsync();

            var response = await context.Client.GetAsync($"{context.BaseUrl}/rest/workspaces/{workspace}/layers/{layerName}.json");
            if (!response.IsSuccessStatusCode)
                return null;

            string json = await response.Content.ReadAsStringAsync();
            if (string.IsNullOrWhiteSpace(json) || json.TrimStart().StartsWith("<"))
                return null;

            using var doc = JsonDocument.Parse(json);
            if (!doc.RootElement.TryGetProperty("layer", out var layerNode))
                return null;

            var layer = new GeoServerLayerContract
            {
                Name = layerName,
                Title = layerName,
                Workspace = workspace,
                FullName = $"{workspace}:{layerName}",
                Type = layerNode.TryGetProperty("type", out var typeProp) ? typeProp.GetString() : null,
                DefaultStyle = layerNode.TryGetProperty("defaultStyle", out var styleProp) && styleProp.TryGetProperty("name", out var styleName)
                    ? styleName.GetString()
                    : null
            };

            // Raster layers are served over WMS only; vector layers over WMS and WFS.
            layer.CanWMS = true;
            layer.CanWFS = string.Equals(layer.Type, "VECTOR", StringComparison.OrdinalIgnoreCase);

            if (layerNode.TryGetProperty("resource", out var resourceNode) &&
                resourceNode.TryGetProperty("href", out var hrefProp))
            {
                using var resource = await GetResource(Utils.RewriteHref(context.BaseUrl, hrefProp.GetString()), context);
                if (resource != null)
                {
                    var resourceElement = resource.RootElement.EnumerateObject().First().Value;

                    if (resourceElement.TryGetProperty("title", out var titleProp) && !string.IsNullOrWhiteSpace(titleProp.GetString()))
                        layer.Title = titleProp.GetString();
                    if (resourceElement.TryGetProperty("abstract", out var abstractProp))
                        layer.Abstract = abstractProp.GetString();
                    if (resourceElement.TryGetProperty("latLonBoundingBox", out var bbox))
                        layer.BoundingBox = string.Join(",",
                            bbox.GetProperty("minx").GetDouble().ToString(System.Globalization.CultureInfo.InvariantCulture),
                            bbox.GetProperty("miny").GetDouble().ToString(System.Globalization.CultureInfo.InvariantCulture),
                            bbox.GetProperty("maxx").GetDouble().ToString(System.Globalization.CultureInfo.InvariantCulture),
                            bbox.GetProperty("maxy").GetDouble().ToString(System.Globalization.CultureInfo.InvariantCulture));

                    var isBasemap = GetMetadataValue(resourceElement, MetadataIsBasemap);
                    layer.IsBasemap = bool.TryParse(isBasemap, out var basemap) && basemap;

                    // Layers of the package store made by the setup are the system's own, as the store is.
                    if (resourceElement.TryGetProperty("store", out var storeNode) && storeNode.TryGetProperty("name", out var storeName))
                    {
                        string store = storeName.GetString() ?? string.Empty;
                        layer.IsSystemDefault = store.Substring(store.IndexOf(':') + 1) == Utils.DatastoreNamePackage;
                    }
                }
            }

            return layer;
        }

        /// <summary>
        /// Layer groups of one workspace (or the global ones when none is given), as layer contracts of type "LayerGroup".
        /// </summary>
        public async Task<List<GeoServerLayerContract>> GetLayerGroups(string? workspace, GeoServerContext? context = null)
        {
            context ??= await _factory.CreateAsync();

            string url = string.IsNullOrWhiteSpace(workspace)
                ? $"{context.BaseUrl}/rest/layergroups.json"
                : $"{context.BaseUrl}/rest/workspaces/{workspace}/layergroups.json";

            var result = new List<GeoServerLayerContract>();
            var response = await context.Client.GetAsync(url);
            if (response.StatusCode == System.Net.HttpStatusCode.NotFound)
                return result;
            response.EnsureSuccessStatusCode();

            string json = await response.Content.ReadAsStringAsync();
            if (string.IsNullOrWhiteSpace(json) || json.TrimStart().StartsWith("<"))
                return result;

            using var doc = JsonDocument.Parse(json);
            if (!doc.RootElement.TryGetProperty("layerGroups", out var groupsNode) ||
                groupsNode.ValueKind != JsonValueKind.Object ||
                !groupsNode.TryGetProperty("layerGroup", out var groups) ||
                groups.ValueKind != JsonValueKind.Array)
                return result;

            foreach (var group in groups.EnumerateArray())
            {
                string? name = group.TryGetProperty("name", out var nameProp) ? nameProp.GetString() : null;
                if (string.IsNullOrWhiteSpace(name))
                    continue;

                result.Add(new GeoServerLayerContract
                {
                    Name = name,
                    Title = name,
                    Workspace = workspace,
                    FullName = string.IsNullOrWhiteSpace(workspace) ? name : $"{workspace}:{name}",
                    Type = "LayerGroup",
                    CanWMS = true
                });
            }

            return result;
        }

        /// <summary>
        /// Publishes a feature type of a data store as a layer: nativeName is the table in the store, layerName the published name.
        /// </summary>
        public async Task CreateLayer(string workspace, string dataStore, string nativeName, string layerName, string title, GeoServerContext? context = null)
        {
            context ??= await _factory.CreateAsync();

            var payload = new
            {
                featureType = new
                {
                    name = layerName,
                    nativeName = nativeName,
                    title = title,
                    enabled = true
                }
            };

            string url = $"{context.BaseUrl}/rest/workspaces/{workspace}/datastores/{dataStore}/featuretypes";
            var response = await context.Client.PostAsync(url, JsonContent.Create(payload));

            if (!response.IsSuccessStatusCode)
            {
                string errorMsg = await response.Content.ReadAsStringAsync();
                throw new InvalidOperationException($"Failed to create layer {layerName}: {errorMsg}");
            }
        }

        /// <summary>
        /// Removes a layer together with its resource (feature type or coverage), so the name can be
        /// published again; a layer that does not exist is ignored.
        /// </summary>
        public async Task DeleteLayer(string workspace, string layerName, GeoServerContext? context = null)
        {
            context ??= await _factory.CreateAsync();

            string layerUrl = $"{context.BaseUrl}/rest/workspaces/{workspace}/layers/{layerName}";
            var layerResponse = await context.Client.GetAsync(layerUrl + ".json");
            if (layerResponse.StatusCode == System.Net.HttpStatusCode.NotFound)
                return;
            layerResponse.EnsureSuccessStatusCode();

            string? resourceUrl = null;
            using (var layerDoc = JsonDocument.Parse(await layerResponse.Content.ReadAsStringAsync()))
            {
                if (layerDoc.RootElement.TryGetProperty("layer", out var layerNode) &&
                    layerNode.TryGetProperty("resource", out var resourceNode) &&
                    resourceNode.TryGetProperty("href", out var hrefProp))
                    resourceUrl = Utils.RewriteHref(context.BaseUrl, hrefProp.GetString());
            }

            var response = await context.Client.DeleteAsync(layerUrl + "?recurse=true");
            response.EnsureSuccessStatusCode();

            if (resourceUrl == null)
                return;

            var resourceResponse = await context.Client.DeleteAsync(resourceUrl + "?recurse=true");
            if (resourceResponse.StatusCode != System.Net.HttpStatusCode.NotFound)
                resourceResponse.EnsureSuccessStatusCode();
        }

        /// <summary>
        /// Sets one metadata entry on the resource (feature type or coverage) behind a layer.
        /// </summary>
        public async Task UpdateLayerMetadata(string workspace, string layerName, string key, string value, GeoServerContext? context = null)
        {
            context ??= await _factory.CreateAsync();

            var layerResponse = await context.Client.GetAsync($"{context.BaseUrl}/rest/workspaces/{workspace}/layers/{layerName}.json");
            layerResponse.EnsureSuccessStatusCode();

            using var layerDoc = JsonDocument.Parse(await layerResponse.Content.ReadAsStringAsync());
            var resourceNode = layerDoc.RootElement.GetProperty("layer").GetProperty("resource");
            string resourceUrl = Utils.RewriteHref(context.BaseUrl, resourceNode.GetProperty("href").GetString());

            using var resource = await GetResource(resourceUrl, context)
                ?? throw new InvalidOperationException($"Resource of layer {layerName} not found.");
            var resourceProperty = resource.RootElement.EnumerateObject().First();

            var entries = new Dictionary<string, string>();
            if (resourceProperty.Value.TryGetProperty("metadata", out var metadata) &&
                metadata.ValueKind == JsonValueKind.Object &&
                metadata.TryGetProperty("entry", out var entryNode))
            {
                foreach (var entry in entryNode.ValueKind == JsonValueKind.Array ? entryNode.EnumerateArray().ToList() : new List<JsonElement> { entryNode })
                {
                    if (entry.TryGetProperty("@key", out var k) && entry.TryGetProperty("$", out var v) && v.ValueKind == JsonValueKind.String)
                        entries[k.GetString()!] = v.GetString()!;
                }
            }

            entries[key] = value;

            var payload = new Dictionary<string, object>
            {
                [resourceProperty.Name] = new Dictionary<string, object>
                {
                    ["metadata"] = new Dictionary<string, object>
                    {
                        ["entry"] = entries.Select(e => new Dictionary<string, string> { ["@key"] = e.Key, ["$"] = e.Value }).ToArray()
                    }
                }
            };

            var response = await context.Client.PutAsync(resourceUrl, JsonContent.Create(payload));
            if (!response.IsSuccessStatusCode)
            {
                string errorMsg = await response.Content.ReadAsStringAsync();
                throw new InvalidOperationException($"Failed to update metadata of layer {layerName}: {errorMsg}");
            }
        }

        private static async Task<JsonDocument?> GetResource(string url, GeoServerContext context)
        {
            var response = await context.Client.GetAsync(url);
            if (!response.IsSuccessStatusCode)
                return null;

            string json = await response.Content.ReadAsStringAsync();
            if (string.IsNullOrWhiteSpace(json) || json.TrimStart().StartsWith("<"))
                return null;

            return JsonDocument.Parse(json);
        }

        private static string? GetMetadataValue(JsonElement resource, string key)
        {
            if (!resource.TryGetProperty("metadata", out var metadata) ||
                metadata.ValueKind != JsonValueKind.Object ||
                !metadata.TryGetProperty("entry", out var entryNode))
                return null;

            var entries = entryNode.ValueKind == JsonValueKind.Array ? entryNode.EnumerateArray().ToList() : new List<JsonElement> { entryNode };
            foreach (var entry in entries)
            {
                if (entry.TryGetProperty("@key", out var k) && k.GetString() == key && entry.TryGetProperty("$", out var v))
                    return v.ValueKind == JsonValueKind.String ? v.GetString() : v.ToString();
            }

            return null;
        }
    }
}
