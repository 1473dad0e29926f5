using MiviZo.GeoPORTAL.Contracts;
using System.Net.Http.Headers;
using System.Net.Http.Json;
using System.Text;
using System.Text.Json;

namespace MiviZo.GeoPORTAL.GeoServerServices
{
    /// <summary>
    /// Styles of a GeoServer workspace (GeoCSS files of the data folder), through the GeoServer REST API.
    /// </summary>
    public class StyleService
    {
        private readonly GeoServerContextFactory _factory;

        private const string CssStyleContentType = "application/vnd.geoserver.geocss+css";

        public StyleService(GeoServerContextFactory factory)
        {
            _factory = factory;
        }

        public async Task<List<GeoServerStyleContract>> GetStyles(string workspace, GeoServerContext? context = null)
        {
            context ??= await _factory.CreateAsync();

            var result = new List<GeoServerStyleContract>();
            var response = await context.Client.GetAsync($"{context.BaseUrl}/rest/workspaces/{workspace}/styles.json");
            if (response.StatusCode == System.Net.HttpStatusCode.NotFound)
                return result;
            response.EnsureSuccessStatusCode();

            string json = await response.Content.ReadAsStringAsync();
            if (string.IsNullOrWhiteSpace(json) || json.TrimStart().StartsWith("<"))
                return result;

            using var doc = JsonDocument.Parse(json);
            if (!doc.RootElement.TryGetProperty("styles", out var stylesNode) ||
                stylesNode.ValueKind != JsonValueKind.Object ||
                !stylesNode.TryGetProperty("style", out var styles) ||
                styles.ValueKind != JsonValueKind.Array)
                return result;

            foreach (var style in styles.EnumerateArray())
            {
                string? name = style.TryGetProperty("name", out var nameProp) ? nameProp.GetString() : null;
                if (string.IsNullOrWhiteSpace(name))
                    continue;

                result.Add(new GeoServerStyleContract
                {
                    Name = name,
                    Workspace = workspace
                });
            }

            return result;
        }

        /// <summary>
        /// Uploads every .css file of a folder as a style of the workspace, named after the file; with a prefix
        /// (a basemap name) the style is named "prefix_file", so the styles of several basemaps can share a workspace.
        /// Existing styles are replaced.
        /// </summary>
        public async Task UploadStylesFromFolder(string workspace, string folderPath, string? prefix, GeoServerContext? context = null)
        {
            context ??= await _factory.CreateAsync();

            if (!Directory.Exists(folderPath))
                throw new DirectoryNotFoundException(folderPath);

            foreach (var file in Directory.GetFiles(folderPath, "*.css"))
            {
                string fileName = Path.GetFileNameWithoutExtension(file);
                string styleName = string.IsNullOrEmpty(prefix) || fileName.StartsWith(prefix + "_", StringComparison.OrdinalIgnoreCase)
                    ? fileName
                    : $"{prefix}_{fileName}";

                string css = await File.ReadAllTextAsync(file);
                await UploadStyle(workspace, styleName, css, context);
            }
        }

        /// <summary>
        /// Sets as the layer's default style the style of the list named like the layer; without one the layer keeps its style.
        /// </summary>
        public async Task SetLayerStyle(string workspace, string layerName, List<string>? styleNames, GeoServerContext? context = null)
        {
            string? styleName = styleNames?.FirstOrDefault(s => string.Equals(s, layerName, StringComparison.OrdinalIgnoreCase));
            if (styleName == null)
                return;

            context ??= await _factory.CreateAsync();

            var payload = new
            {
                layer = new
                {
                    defaultStyle = new { name = styleName, workspace = workspace }
                }
            };

            var response = await context.Client.PutAsync(
                $"{context.BaseUrl}/rest/workspaces/{workspace}/layers/{layerName}",
                JsonContent.Create(payload));

            if (!response.IsSuccessStatusCode)
            {
                string errorMsg = await response.Content.ReadAsStringAsync();
                throw new InvalidOperationException($"Failed to set style {styleName} on layer {layerName}: {errorMsg}");
            }
        }

        private static async Task UploadStyle(string workspace, string styleName, string css, GeoServerContext context)
        {
            string stylesUrl = $"{context.BaseUrl}/rest/workspaces/{workspace}/styles";
            var exists = await context.Client.GetAsync($"{stylesUrl}/{styleName}.json");

            using var content = new StringContent(css, Encoding.UTF8);
            content.Headers.ContentType = new MediaTypeHeaderValue(CssStyleContentType);

            var response = exists.IsSuccessStatusCode
                ? await context.Client.PutAsync($"{stylesUrl}/{styleName}", content)
                : await context.Client.PostAsync($"{stylesUrl}?name={Uri.EscapeDataString(styleName)}", content);

            if (!response.IsSuccessStatusCode)
            {
                string errorMsg = await response.Content.ReadAsStringAsync();
                throw new InvalidOperationException($"Failed to upload style {styleName}: {errorMsg}");
            }
        }
    }
}
