/*
 * Wraps the GeoServer REST and GeoWebCache HTTP APIs for checking and creating layer groups,
 * gridsets, tile layers and datastores, and for reading layer extents. Connection state (base URL,
 * an HttpClient carrying a Basic auth header, and an initialized flag) is set lazily by
 * InitializeAsync from stored settings, or up front by InitializeManual. Most methods await
 * InitializeAsync before building a URL from _baseUrl and sending it through _httpClient.
 * GetTileLayers also takes a context from GeoServerContextFactory and sends its requests through
 * that context's client and base URL, using LayerService to decide which cached layers to return.
 */
using MiviZo.GeoPORTAL.Contracts;
using MiviZo.GeoPORTAL.GeoServerServices;
using DomainServices.Settings.Shared;
using DomainServices.Settings.Sites;
using Microsoft.AspNetCore.Http;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.Http.Json;
using System.Text;
using System.Text.Json;
using System.Xml.Linq;


namespace MiviZo.GeoPORTAL.Services
{
    /// <summary>
    /// Connection state is mutable instance state: after the first successful initialization, every
    /// later call on the same instance reuses the same base URL, client and credentials.
    /// </summary>
    public class GeoServerService
    {
        private readonly Interfaces.Administration.GeoPortal.IGeoPortalSettingService _geoSettingService;
        private readonly IHttpClientFactory _httpFactory;
        /// <summary>
        /// Null until InitializeManual or InitializeAsync runs; InitializeManual replaces it on
        /// every call.
        /// </summary>
        private HttpClient _httpClient;
        private readonly ISiteSettingsProvider _siteSettingsProvider;
        private readonly LayerService _layerService;
        private readonly GeoServerContextFactory _factory;

        /// <summary>
        /// Every request URL appends a path beginning with '/', so the value must not end with a
        /// slash; settings values are trimmed, but InitializeManual stores its argument unchanged.
        /// </summary>
        private string _baseUrl;
        /// <summary>
        /// Once true, InitializeAsync returns at once, so settings changed later are not reread by
        /// this instance.
        /// </summary>
        private bool _initialized;

        public GeoServerService(Interfaces.Administration.GeoPortal.IGeoPortalSettingService geoSettingService,
            IHttpClientFactory httpFactory,
            ISiteSettingsProvider siteSettingsProvider,
            LayerService layerService, GeoServerContextFactory factory)
        {
            _geoSettingService = geoSettingService;
            _httpFactory = httpFactory;
            _siteSettingsProvider = siteSettingsProvider;
            _layerService = layerService;
            _factory = factory;

            _initialized = false;
        }

        /// <summary>
        /// Sets the same state as InitializeAsync from explicit values, skipping the settings
        /// lookups; later InitializeAsync calls then do nothing because the flag is already set.
        /// </summary>
        public async Task InitializeManual(string baseUrl, string user, string pass)
        {
            _baseUrl = baseUrl;

            _httpClient = _httpFactory.CreateClient();


            // Basic auth value is Base64 of "user:pass" in ASCII, e.g. user "a" and pass "b" give
            // "a:b" and then "YTpi"; ASCII encoding turns any non-ASCII character into '?'.
            var authValue = Convert.ToBase64String(
                Encoding.ASCII.GetBytes($"{user}:{pass}"));

            _httpClient.DefaultRequestHeaders.Authorization =
                new AuthenticationHeaderValue("Basic", authValue);

            _initialized = true;
        }


        /// <summary>
        /// Resolves the server URL and user name from the GeoPortal setting service and the
        /// password from site settings, then builds an authenticated client; throws
        /// InvalidOperationException when no setting exists or its URL is blank.
        /// </summary>
        private async Task InitializeAsync()
        {
            if (_initialized) return;
            var geoSetting = await _geoSettingService.GetAsync();

            if (geoSetting == null || string.IsNullOrWhiteSpace(geoSetting.ServerUrl))

                throw new InvalidOperationException("GeoServer config not found.");

            _baseUrl = geoSetting.ServerUrl.TrimEnd('/');

            var user = geoSetting.UserName;



            // The password comes from a different settings source than the user name, and goes
            // through DecryptStoredPassword before use.
            var setting = await _siteSettingsProvider.GetValueAsync(c => c.GeoPortalSettings);
            var pass = DecryptStoredPassword(setting);

            _httpClient = _httpFactory.CreateClient();


            var authValue = Convert.ToBase64String(
                Encoding.ASCII.GetBytes($"{user}:{pass}"));

            _httpClient.DefaultRequestHeaders.Authorization =
                new AuthenticationHeaderValue("Basic", authValue);

            _initialized = true;
        }

        /// <summary>
        /// Never throws: a missing setting or empty password gives an empty string, a missing salt
        /// means the stored value is used as plain text, and a failed decryption also falls back to
        /// the stored value.
        /// </summary>
        private static string DecryptStoredPassword(OGCServerSetting? setting)
        {
            if (setting == null || string.IsNullOrEmpty(setting.Password))
                return string.Empty;

            if (string.IsNullOrEmpty(setting.PasswordSalt))
                return setting.Password;

            try
            {
                return Common.Encryption.RijndaelManagedEncryption.DecryptRijndael(setting.Password, setting.PasswordSalt);
            }
            catch
            {
                return setting.Password;
            }
        }
 


        /// <summary>
        /// Maps any success status to true and 404 to false; every other status throws with the
        /// status code and response body. Names are inserted into the path as given, without
        /// escaping.
        /// </summary>
        public async Task<bool> IsLayerGroupExists(string workspaceName, string layerGroupName)
        {
            await InitializeAsync();

            var url = $"{_baseUrl}/rest/workspaces/{workspaceName}/layergroups/{layerGroupName}";
            var response = await _httpClient.GetAsync(url);
            if (response.IsSuccessStatusCode) return true;
            if (response.StatusCode == System.Net.HttpStatusCode.NotFound) return false;

            var content = await response.Content.ReadAsStringAsync();
            throw new Exception($"Error retrieving layer info: {response.StatusCode}\n{content}");
        }

 
        /// <summary>
        /// Posts a SINGLE-mode layer group whose members are prefixed with the workspace, e.g.
        /// workspace "ws" and layers ["roads","rivers"] publish "ws:roads" and "ws:rivers" with
        /// styles ["",""], one empty style per member so both arrays have the same length. The
        /// bounds are fixed EPSG:3857 values and do not depend on the member layers.
        /// </summary>
        public async Task CreateLayerGroup(string workspaceName, string layerGroupName, List<string> layerNames)
        {
            await InitializeAsync();
            var jsonContent = JsonContent.Create(
                new
                {
                    layerGroup = new
                    {
                        name = layerGroupName,
                        title = layerGroupName,
                        mode = "SINGLE",
                        workspace = new { name = workspaceName },
                        publishables = new
                        {
                            published = layerNames.Select(n => new { name = $"{workspaceName}:{n}", href = "" }).ToArray()
                        },
                        styles = new
                        {
                            style = layerNames.Select(s => "").ToArray()
                        },
                        bounds = new
                        {
                            minx = 556000,
                            maxx = 6000000,
                            miny = 1880000,
                            maxy = 7300000,
                            crs = "EPSG:3857"
                        }
                    }
                });


            var url = _baseUrl +
                      "/rest/workspaces/" + workspaceName + "/layergroups";

            var response = await _httpClient.PostAsync(url, jsonContent);

            // Any non-success status throws with a fixed message; the response body is read but
            // not included.
            if (!response.IsSuccessStatusCode)
            {
                var content = await response.Content.ReadAsStringAsync();
                throw new InvalidOperationException("Layer group creation failed");
            }
        }


        /// <summary>
        /// Lists GeoWebCache layers through the factory context, keeps only names that are layer
        /// groups or basemap layers known to LayerService, optionally narrows them to one
        /// workspace, then fetches each layer's details concurrently. Any failure, including a
        /// single failed detail request, is rethrown as InvalidOperationException naming the
        /// workspace.
        /// </summary>
        public async Task<List<GeoServerTileLayerContract>> GetTileLayers(string? workspace = null)
        {
            try
            {
                // The context's BaseUrl and Client are used for the GWC requests below;
                // InitializeAsync still runs, so missing GeoServer settings also fail this call.
                var ctx = await _factory.CreateAsync();
                await InitializeAsync();

                var url = ctx.BaseUrl + "/gwc/rest/layers";

                var groups = await _layerService.GetLayerGroups(workspace, ctx);
                // Membership checks ignore case, but the title lookup below compares with ==, so a
                // name that differs only in case falls back to the raw layer name as its title.
                var groupNames = new HashSet<string>(
                    groups.Select(g => g.FullName),
                    StringComparer.OrdinalIgnoreCase);

                var layersAsBasemaps = await _layerService.GetLayers(workspace, ctx);
                // Deferred query: it is re-run against layersAsBasemaps each time it is
                // enumerated, once per layer in the title lookup.
                var basemaps = layersAsBasemaps.Where(x => x.IsBasemap);
                var basemapsFullNames = new HashSet<string>(
                    basemaps.Select(x => x.FullName),
                    StringComparer.OrdinalIgnoreCase);


                var response = await ctx.Client.GetAsync(url);
                response.EnsureSuccessStatusCode();

                var json = await response.Content.ReadAsStringAsync();
                // The GWC list endpoint returns a JSON array of qualified names such as
                // "ws:roads", which is what the sets and workspace prefix filter compare against.
                var allLayers = JsonSerializer.Deserialize<List<string>>(json)!;

                var layerGroupAndBasemapLayers = allLayers
                    .Where(layer => groupNames.Contains(layer) || basemapsFullNames.Contains(layer))
                    .ToList();

                // Filter by Workspace if provided
                var filteredLayers = string.IsNullOrWhiteSpace(workspace)
                    ? layerGroupAndBasemapLayers
                    : layerGroupAndBasemapLayers.Where(name => name.StartsWith(workspace + ":")).ToList();

                // Select is lazy, so the detail requests all start when Task.WhenAll enumerates
                // the tasks and run concurrently, one per filtered layer.
                var tasks = filteredLayers.Select(async layerName =>
                {
                    var detailUrl = ctx.BaseUrl + $"/gwc/rest/layers/{layerName}";

                    var detailResponse = await ctx.Client.GetAsync(detailUrl);
                    detailResponse.EnsureSuccessStatusCode();

                    var detailJson = await detailResponse.Content.ReadAsStringAsync();
                    using var doc = JsonDocument.Parse(detailJson);
                    var layer = doc.RootElement.GetProperty("GeoServerLayer");

                    var gridSets = new List<GridSetInfo>();
                    var name = layer.GetProperty("name").GetString();
                    // Title precedence is the basemap title, then the layer group title, then the
                    // layer name itself.
                    var title = basemaps.FirstOrDefault(x => x.FullName == name)?.Title ?? groups.FirstOrDefault(x => x.FullName == name)?.Title ?? name;
                    // A layer without gridSubsets yields no GridSetInfo entries here, but
                    // GridSubsetNames below reads that property unconditionally and throws, which
                    // fails the whole call.
                    if (layer.TryGetProperty("gridSubsets", out var gridSubsets))
                    {
                        foreach (var gs in gridSubsets.EnumerateArray())
                        {
                            var gridName = gs.GetProperty("gridSetName").GetString()!;

                            List<double>? extent = null;
                            if (gs.TryGetProperty("extent", out var extentProp) &&
                                extentProp.TryGetProperty("coords", out var coords))
                            {
                                // Coordinates are kept in the order GeoWebCache returns them; the
                                // extent stays null when "extent" or "coords" is absent.
                                extent = coords.EnumerateArray().Select(x => x.GetDouble()).ToList();
                            }

                            // Chosen only from the gridset name: "EPSG:4326" gives 4326, while any
                            // name without "4326", such as "EPSG:900913", gives 3857.
                            int wkid = gridName.Contains("4326") ? 4326 : 3857;
                            gridSets.Add(new GridSetInfo { GridSetName = gridName, Extent = extent, Wkid = wkid });
                        }
                    }

                    // "id", "name" and "mimeFormats" are read with GetProperty, so a detail
                    // response missing any of them throws KeyNotFoundException.
                    return new GeoServerTileLayerContract
                    {
                        Id = layer.GetProperty("id").GetString()!,
                        Name = name,
                        Title = title,
                        ImageFormats = layer.GetProperty("mimeFormats").EnumerateArray().Select(x => x.GetString()!).ToList(),
                        GridSubsetNames = layer.GetProperty("gridSubsets").EnumerateArray().Select(x => x.GetProperty("gridSetName").GetString()!).ToList(),
                        GridSubsets = gridSets,
                        IsSystemDefault=groupNames.Contains(layer.GetProperty("name").GetString()!)
                    };
                });

                // Results keep the order of filteredLayers even though the requests run
                // concurrently.
                var result = await Task.WhenAll(tasks);
                return result.ToList();
            }
            catch (Exception ex)
            {
                throw new InvalidOperationException($"GetTileLayers failed for workspace '{workspace}'. Error: {ex.Message}", ex);
            }
        }


        /// <summary>
        /// Reads the WMS GetCapabilities document, finds the layer by name and returns its
        /// EPSG:3857 bounding box as [minx, miny, maxx, maxy], or a fixed default extent when no
        /// such box exists. A blank name throws ArgumentException before any settings are loaded; a
        /// name not found throws.
        /// </summary>
        public async Task<GridSetInfo> GetLayerExtentFromWMS(string layerName)
        {
            var gridSetInfo = new GridSetInfo
            {
                GridSetName = "EPSG:3857",
                Wkid = 3857
            };

            if (string.IsNullOrWhiteSpace(layerName))
            {
                throw new ArgumentException("Layer name is required.");
            }

            await InitializeAsync();

            string url = $"{_baseUrl}/wms?service=WMS&request=GetCapabilities";

            var response = await _httpClient.GetAsync(url);
            response.EnsureSuccessStatusCode();

            var xml = await response.Content.ReadAsStringAsync();
            var doc = XDocument.Parse(xml);

            // Matching on LocalName ignores XML namespaces; the first Layer with a direct Name
            // child equal to layerName wins, and the comparison is exact and case-sensitive.
            var layer = doc.Descendants()
                .Where(x => x.Name.LocalName == "Layer")
                .FirstOrDefault(x => x.Elements().Any(e => e.Name.LocalName == "Name" && e.Value == layerName));

            if (layer == null)
                throw new Exception("Layer not found in WMS");

            // Searches all descendants in document order, so when the layer has no EPSG:3857 box
            // of its own, the box of a nested child layer can be taken.
            var bbox = layer.Descendants()
                .FirstOrDefault(x => x.Name.LocalName == "BoundingBox" &&
                                     x.Attribute("CRS")?.Value == gridSetInfo.GridSetName);

            if (bbox != null)
            {
                // Parsing with the invariant culture keeps a value like "1.5" from being misread
                // on machines whose locale uses a comma as the decimal separator; a missing
                // attribute throws.
                var minx = double.Parse(bbox.Attribute("minx")!.Value, System.Globalization.CultureInfo.InvariantCulture);
                var miny = double.Parse(bbox.Attribute("miny")!.Value, System.Globalization.CultureInfo.InvariantCulture);
                var maxx = double.Parse(bbox.Attribute("maxx")!.Value, System.Globalization.CultureInfo.InvariantCulture);
                var maxy = double.Parse(bbox.Attribute("maxy")!.Value, System.Globalization.CultureInfo.InvariantCulture);
                gridSetInfo.Extent = new List<double> { minx, miny, maxx, maxy };
            }
            else
            {
                // Same order as the parsed branch: minx, miny, maxx, maxy.
                gridSetInfo.Extent = new List<double> { 600000, 5900000, 1800000, 7500000 };
            }

            return gridSetInfo;

        }

        /// <summary>
        /// Sends a single WMTS GetTile request for tile (0, 0) at matrix 0 of the given workspace
        /// layer or group, ignores the response, and then waits one second before returning.
        /// </summary>
        private async Task RegisterInGwc(string workspace, string layerOrGroup)
        {
            await InitializeAsync();
            var url = $"{_baseUrl}/gwc/service/wmts" +
                      $"?layer={workspace}:{layerOrGroup}&request=GetTile&service=WMTS" +
                      $"&version=1.0.0" +
                      $"&tilematrixset=EPSG:3857:0" +
                      $"&tilematrix=0" +
                      $"&tilerow=0" +
                      $"&tilecol=0" +
                      $"&format=image/png";

            await _httpClient.GetAsync(url);

            await Task.Delay(1000);
        }

        /// <summary>
        /// Same contract as IsLayerGroupExists, applied to a GWC gridset at its ".json" URL:
        /// success is true, 404 is false, anything else throws.
        /// </summary>
        public async Task<bool> IsGridsetExist(string name)
        {
            await InitializeAsync();

            var url = _baseUrl + "/gwc/rest/gridsets/" + name + ".json";
            var response = await _httpClient.GetAsync(url);
            if (response.IsSuccessStatusCode) return true;
            if (response.StatusCode == System.Net.HttpStatusCode.NotFound) return false;

            var content = await response.Content.ReadAsStringAsync();
            throw new Exception($"Error retrieving layer info: {response.StatusCode}\n{content}");
        }


        /// <summary>
        /// Returns the raw gridset JSON. Any non-success status, including 404, throws, so
        /// IsGridsetExist is the way to test for presence first.
        /// </summary>
        public async Task<String> GetGridset(string name)
        {
            await InitializeAsync();
            var url = _baseUrl + "/gwc/rest/gridsets/" + name + ".json";
            var response = await _httpClient.GetAsync(url);
            if (response.IsSuccessStatusCode)
            {
                return await response.Content.ReadAsStringAsync();
            }
            else
            {
                var error = await response.Content.ReadAsStringAsync();
                throw new Exception($"Error retrieving layer info: {response.StatusCode}\n{error}");
            }
            
        }

        /// <summary>
        /// PUTs to the gridset's own URL, so an existing gridset with this name is created or
        /// replaced with 256x256 tiles, a zoom factor of 1.0 and a fixed extent in SRS 3857.
        /// </summary>
        public async Task CreateDefaultGridset(string gridsetName)
        {
            await InitializeAsync();

            var jsonContent = JsonContent.Create(new
            {
                gridSet = new
                {
                    name = gridsetName,
                    extent = new 
                    {
                        coords = new
                        {
                            @double = new double[] { 650000, 6000000, 1700000, 7400000 }
                        }
                    },
                    resolutionZoomFactor = 1.0,
                    alignTopLeft = false,
                    srs = new
                    {
                        number = 3857
                    },
                    tileWidth = 256,
                    tileHeight = 256,
                    yCoordinateFirst = false
                }

              });

            var url = _baseUrl +
                      "/gwc/rest/gridsets/" + gridsetName;
            var response = await _httpClient.PutAsync(url, jsonContent);

            if (!response.IsSuccessStatusCode)
            {
                var errorContent = await response.Content.ReadAsStringAsync();
                throw new InvalidOperationException($"GeoServer layer creation failed: {errorContent}");
            }
        }

        /// <summary>
        /// PUTs a GWC tile layer that serves PNG only and has one grid subset with zoom levels 0 to
        /// 17. The gridset is referenced by name only and is not created here; CreateDefaultGridset
        /// does that.
        /// </summary>
        public async Task CreateTileLayer(string layerName, string gridsetName)
        {
            await InitializeAsync();

            var jsonContent = JsonContent.Create(new
            {
                enabled = true,
                mimeFormats = new[] { "image/png" },
                gridSubsets = new[]
                {
                    new { gridSetName = gridsetName, extentCoordinatesMinZoom = 0, extentCoordinatesMaxZoom = 17 }
                }

            });

            var url = _baseUrl + "/gwc/rest/layers/"+layerName;
            var response = await _httpClient.PutAsync(url, jsonContent);

            if (!response.IsSuccessStatusCode)
            {
                var errorContent = await response.Content.ReadAsStringAsync();
                throw new InvalidOperationException($"GeoServer layer creation failed: {errorContent}");
            }
        }

        /// <summary>
        /// Creates the PostGIS datastore only when the GET is not successful, so any error status,
        /// not only 404, leads to a create attempt. An existing store is left untouched even if its
        /// connection parameters differ from configParams.
        /// </summary>
        public async Task CreatePostGISDataStore(string workspaceName, string storeName, PostgresConfigParams configParams)
        {
            await InitializeAsync();
            var getUrl = $"{_baseUrl}/rest/workspaces/{workspaceName}/datastores/{storeName}";
            var response = await _httpClient.GetAsync(getUrl);
            if (!response.IsSuccessStatusCode)
            {
                var jsonContent = JsonContent.Create(new
                {
                    dataStore = new
                    {
                        name = storeName,
                        connectionParameters = new
                        {
                            dbtype = "postgis",
                            host = configParams.Host,
                            port = configParams.Port,
                            database = configParams.Database,
                            user = configParams.User,
                            password = configParams.Password,
                            schema = configParams.Schema
                        }
                    }
                });

                var postUrl = _baseUrl + "/rest/workspaces/" + workspaceName + "/datastores";
                var createResponse = await _httpClient.PostAsync(postUrl, jsonContent);

                if (!createResponse.IsSuccessStatusCode)
                {
                    var errorMsg = await createResponse.Content.ReadAsStringAsync();
                    throw new InvalidOperationException("Failed to create workspace " + workspaceName + ": " + errorMsg);
                }
            }
        }

        /// <summary>
        /// Makes the GeoPackage datastore point at packageFile. If a store with this name already
        /// points at the same file (paths normalized and compared ignoring case), it returns;
        /// otherwise it deletes the old store with recurse=true, which also removes its layers, and
        /// then creates it again. A failed GET goes straight to creation.
        /// </summary>
        public async Task CreateGeoPackageDataStore(string workspaceName, string storeName, string packageFile)
        {
            await InitializeAsync();

            var getUrl = $"{_baseUrl}/rest/workspaces/{workspaceName}/datastores/{storeName}";
            var response = await _httpClient.GetAsync(getUrl);

            if (response.IsSuccessStatusCode)
            {
                var existingJson = await response.Content.ReadAsStringAsync();
                var existingDbPath = Utils.ExtractDataStoreFilePath(existingJson);

                if (string.Equals(
                        Utils.NormalizeFilePath(existingDbPath),
                        Utils.NormalizeFilePath(packageFile),
                        StringComparison.OrdinalIgnoreCase))
                {
                    return;
                }

                var deleteUrl = $"{getUrl}?recurse=true";
                var deleteResponse = await _httpClient.DeleteAsync(deleteUrl);
                if (!deleteResponse.IsSuccessStatusCode)
                {
                    var deleteError = await deleteResponse.Content.ReadAsStringAsync();
                    throw new InvalidOperationException(
                        $"Failed to delete stale datastore {storeName} (existing path '{existingDbPath}', expected '{packageFile}'): {deleteError}");
                }
            }

                // Dictionaries are used because the keys "@key" and "$" cannot be anonymous-type
                // member names; they form the entry/key/value shape of the connection parameters
                // in the request body.
                var jsonContent = JsonContent.Create(new Dictionary<string, object>
                {
                    ["dataStore"] = new Dictionary<string, object>
                    {
                        ["name"] = storeName,
                        ["connectionParameters"] = new Dictionary<string, object>
                        {
                            ["entry"] = new[]
                        {
                            new Dictionary<string, string> { ["@key"] = "dbtype", ["$"] = "geopkg" },
                            new Dictionary<string, string> { ["@key"] = "database", ["$"] = packageFile }
                        }
                        }
                    }
                });


                var postUrl = _baseUrl + "/rest/workspaces/" + workspaceName + "/datastores";
                var createResponse = await _httpClient.PostAsync(postUrl, jsonContent);

                if (!createResponse.IsSuccessStatusCode)
                {
                    var errorMsg = await createResponse.Content.ReadAsStringAsync();
                    throw new InvalidOperationException("Failed to create datastore " + storeName + ": " + errorMsg);
                }
        }

        /// <summary>
        /// Uploads the form file as the body of a PUT to the store's "file.shp" endpoint, labelled
        /// application/zip, so the upload is expected to be a zipped shapefile. Streams are
        /// disposed when the method returns, and a failed status throws HttpRequestException
        /// without the response body.
        /// </summary>
        public async Task CreateShapefileDataStore(string workspace, string storeName, IFormFile file)
        {
            await InitializeAsync();

            var url = $"{_baseUrl}/rest/workspaces/{workspace}/datastores/{storeName}/file.shp";

            using var stream = file.OpenReadStream();
            using var content = new StreamContent(stream);
            content.Headers.ContentType =
                new MediaTypeHeaderValue("application/zip");

            var response = await _httpClient.PutAsync(url, content);
            response.EnsureSuccessStatusCode();
        }
        /// <summary>
        /// recurse=true also removes the store's feature types and their layers; any non-success
        /// status throws with the response body.
        /// </summary>
        public async Task DeleteDataStore(string workspaceName, string storeName)
        {
            await InitializeAsync();

            var url = $"{_baseUrl}/rest/workspaces/{workspaceName}/datastores/{storeName}?recurse=true";
            var response = await _httpClient.DeleteAsync(url);

            if (!response.IsSuccessStatusCode)
            {
                var error = await response.Content.ReadAsStringAsync();
                throw new Exception($"Failed to delete datastore: {error}");
            }
        }
        /// <summary>
        /// Returns feature type names from either response shape the endpoint uses. A "list" object
        /// has a "string" member that is an array, or a single string when there is one item; a
        /// "featureTypes" object has a "featureType" member that is an array of objects or a single
        /// object. Any other shape gives an empty list, e.g. {"list":{"string":"roads"}} gives
        /// ["roads"].
        /// </summary>
        public async Task<List<string>> GetDataStoreFeatureTypes(string workspaceName, string storeName, string listParam = null)
        {
            await InitializeAsync();

            var url = $"{_baseUrl}/rest/workspaces/{workspaceName}/datastores/{storeName}/featuretypes.json";
            if (!string.IsNullOrWhiteSpace(listParam))
            {
                // listParam is appended without URL escaping.
                url += $"?list={listParam}";
            }

            var response = await _httpClient.GetAsync(url);
            response.EnsureSuccessStatusCode();

            var jsonString = await response.Content.ReadAsStringAsync();

            using var json = JsonDocument.Parse(jsonString);

            var tableNames = new List<string>();

            if (json.RootElement.TryGetProperty("list", out var listElement) && listElement.ValueKind == JsonValueKind.Object)
            {
                if (listElement.TryGetProperty("string", out var stringArray))
                {
                    if (stringArray.ValueKind == JsonValueKind.Array)
                    {
                        foreach (var item in stringArray.EnumerateArray())
                        {
                            tableNames.Add(item.GetString()!);
                        }
                    }
                    else if (stringArray.ValueKind == JsonValueKind.String)
                    {
                        tableNames.Add(stringArray.GetString()!);
                    }
                }
            }
            else if (json.RootElement.TryGetProperty("featureTypes", out var ftElement) && ftElement.ValueKind == JsonValueKind.Object)
            {
                if (ftElement.TryGetProperty("featureType", out var ftArray))
                {
                    if (ftArray.ValueKind == JsonValueKind.Array)
                    {
                        foreach (var item in ftArray.EnumerateArray())
                        {
                            if (item.TryGetProperty("name", out var nameProp))
                                tableNames.Add(nameProp.GetString()!);
                        }
                    }
                    else if (ftArray.ValueKind == JsonValueKind.Object)
                    {
                        if (ftArray.TryGetProperty("name", out var nameProp))
                            tableNames.Add(nameProp.GetString()!);
                    }
                }
            }

            return tableNames;
        }

        /// <summary>
        /// Takes the client and base URL as arguments and does not call InitializeAsync, so the
        /// caller supplies an authenticated client; recurse=true removes the dependent layers along
        /// with the feature type.
        /// </summary>
        private async Task DeleteFeatureTypeAsync(HttpClient client, string baseUrl, string workspaceName, string storeName, string featureTypeName)
        {
            var url = $"{baseUrl}/rest/workspaces/{workspaceName}/datastores/{storeName}/featuretypes/{featureTypeName}?recurse=true";

            var response = await client.DeleteAsync(url);

            if (!response.IsSuccessStatusCode)
            {
                var errorMsg = await response.Content.ReadAsStringAsync();
                throw new InvalidOperationException("GeoServer layer creation failed: " + errorMsg);
            }
        }
        /// <summary>
        /// Forwards a GET to the server with the service credentials and returns the raw response
        /// without checking its status.
        /// </summary>
        public async Task<HttpResponseMessage> ProxyGeoServerRequest(string relativeUrl)
        {
            await InitializeAsync();
            
            // A '/' is inserted before relativeUrl, so a relative URL that starts with a slash
            // produces a double slash.
            var geoServerUrl = _baseUrl + "/" + relativeUrl;

            // ResponseHeadersRead completes once the headers arrive, so the body can be streamed;
            // the caller owns the returned message and must dispose it.
            return await _httpClient.GetAsync(
                geoServerUrl,
                HttpCompletionOption.ResponseHeadersRead);
        }

    }
}
