/*
 * Static helpers for GeoServer REST work. They hold shared names and configuration keys, move
 * response links onto the configured server address, and read file paths from datastore and
 * coverage store JSON. NormalizeFilePath can then bring those paths into local form, and a
 * workspace name can be read from a link.
 */
using System.Net;
using System.Text.Json;

namespace MiviZo.GeoPORTAL
{
    public class Utils
    {
        public const string DatastoreNamePackage = "OSMPackage";
        public const string DefaultWorkspace = "MiviZo";
        public const string DefaultBasemap = "MiviZoBasemap";
        public const string PackageFileName = "OSM_Package.gpkg";

        /// <summary>
        /// A colon separates section and key in Microsoft.Extensions.Configuration, so this names
        /// "DataPath" under a "GeoPORTAL" section.
        /// </summary>
        public const string GeoPortalDataPath = "GeoPORTAL:DataPath";
        public const string GeoPortalContainerDataPath = "GeoPORTAL:ContainerDataPath";

        public static string RewriteHref(string? baseUrl, string? href)
        {
            if (string.IsNullOrEmpty(href) || string.IsNullOrEmpty(baseUrl))
                return href;

            // A link containing "/rest/" keeps everything from there on with the base URL in
            // front, so base "B/" with "X/rest/layers/roads" gives "B/rest/layers/roads".
            var restIndex = href.IndexOf("/rest/", StringComparison.OrdinalIgnoreCase);

            string rewritten;
            if (restIndex >= 0)
            {
                rewritten = baseUrl.TrimEnd('/') + href[restIndex..];
            }
            else
            {
                // Without "/rest/", only scheme, host and port come from the base URL. A base or
                // link that does not parse as an absolute URI leaves the link unchanged.
                try
                {
                    var srcUri = new Uri(href);
                    var basUri = new Uri(baseUrl);
                    var builder = new UriBuilder(srcUri)
                    {
                        Scheme = basUri.Scheme,
                        Host = basUri.Host,
                        Port = basUri.Port
                    };
                    rewritten = builder.ToString();
                }
                catch
                {
                    rewritten = href;
                }
            }

            // A link with no query string loses trailing slashes and gains ".json", so
            // "B/rest/layers/roads/" ends as "B/rest/layers/roads.json".
            if (!rewritten.Contains('?') && !rewritten.EndsWith(".json", StringComparison.OrdinalIgnoreCase))
            {
                rewritten = rewritten.TrimEnd('/') + ".json";
            }

            return rewritten;
        }

        /// <summary>
        /// Expects {"dataStore":{"connectionParameters":{"entry":...}}}; an absent level gives
        /// null, and invalid JSON makes JsonDocument.Parse throw.
        /// </summary>
        public static string? ExtractDataStoreFilePath(string dataStoreJson)
        {
            using var doc = JsonDocument.Parse(dataStoreJson);

            if (!doc.RootElement.TryGetProperty("dataStore", out var dataStore))
                return null;

            if (!dataStore.TryGetProperty("connectionParameters", out var connParams))
                return null;

            if (!connParams.TryGetProperty("entry", out var entry))
                return null;

            // In an array, the first entry keyed "database", "url" or "file" with a non-blank
            // value wins; a single object entry is returned even when blank.
            if (entry.ValueKind == JsonValueKind.Array)
            {
                foreach (var item in entry.EnumerateArray())
                {
                    var value = ExtractEntryValue(item);

                    if (!string.IsNullOrWhiteSpace(value))
                        return value;
                }
            }
            else if (entry.ValueKind == JsonValueKind.Object)
            {
                return ExtractEntryValue(entry);
            }

            return null;
        }

        public static string? ExtractCoverageStoreFilePath(string coverageStoreJson)
        {
            using var doc = JsonDocument.Parse(coverageStoreJson);

            if (!doc.RootElement.TryGetProperty("coverageStore", out var coverageStore))
                return null;

            if (!coverageStore.TryGetProperty("url", out var urlElement))
                return null;

            var value = urlElement.GetString();

            if (string.IsNullOrWhiteSpace(value))
                return null;

            // Only the five-character "file:" prefix is cut, so "file:data/x.tif" gives
            // "data/x.tif".
            if (value.StartsWith("file:", StringComparison.OrdinalIgnoreCase))
                value = value.Substring(5);

            return value;
        }

        public static string? NormalizeFilePath(string? path)
        {
            if (string.IsNullOrWhiteSpace(path)) return path;

            // Decoding comes first, so "%20" becomes a space, and the outer whitespace is then
            // trimmed.
            path = WebUtility.UrlDecode(path).Trim();

            if (path.StartsWith("file:", StringComparison.OrdinalIgnoreCase))
            {
                if (!path.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
                    path = path.Replace("file:", "file:///", StringComparison.OrdinalIgnoreCase);
                var uri = new Uri(path);
                return uri.LocalPath;
            }
            else if (path.StartsWith("/") && path.Length > 3 && char.IsLetter(path[1]) && path[2] == ':')
            {
                return path.Substring(1);
            }

            return path;
        }

        /// <summary>
        /// Example: ".../workspaces/MiviZo.json" gives "MiviZo"; the name ends at the next "/",
        /// at "?", or at the end of the link.
        /// </summary>
        public static string? ExtractWorkspaceFromHref(string? href)
        {
            if (string.IsNullOrEmpty(href)) return null;

            var workspacesIndex = href.IndexOf("/workspaces/", StringComparison.OrdinalIgnoreCase);

            if (workspacesIndex < 0) return null;

            var afterPrefix = workspacesIndex + "/workspaces/".Length;
            var endIndex = href.IndexOf('/', afterPrefix);

            if (endIndex < 0) endIndex = href.IndexOf('?', afterPrefix);
            if (endIndex < 0) endIndex = href.Length;

            var workspace = href[afterPrefix..endIndex];
            if (workspace.EndsWith(".json", StringComparison.OrdinalIgnoreCase))
                workspace = workspace[..^".json".Length];
            // Trailing dots are dropped after the ".json" cut, so "ws." gives "ws", and a name
            // made only of dots gives null.
            workspace = workspace.TrimEnd('.');

            return string.IsNullOrEmpty(workspace) ? null : workspace;
        }

        internal static string? ExtractEntryValue(JsonElement item)
        {
            if (!item.TryGetProperty("@key", out var keyEl))
                return null;

            var key = keyEl.GetString();

            if (!item.TryGetProperty("$", out var valueEl))
                return null;

            var result = valueEl.GetString();

            return key switch
            {
                "database" => result,
                "url" => result,
                "file" => result,
                _ => null
            };
        }
    }
}
