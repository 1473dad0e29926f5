/*
 * Manages the stores of a GeoServer workspace through its REST API: it lists them with their
 * layers, checks whether a name is taken, creates them from uploaded files or remote service URLs,
 * and deletes them together with the files they point to. Each entry point gets a GeoServerContext
 * from the factory, which supplies the base URL, the HTTP client and the data folder path. It
 * passes that context down to the helpers, and a helper called without one creates its own. The
 * contract's type string picks the REST collection: GeoPackage and Shapefile use datastores,
 * GeoTIFF uses coveragestores, and WMS and WMTS use wmsstores and wmtsstores. Uploaded files are
 * written under the data folder and then registered by their local path, so GeoServer must be able
 * to read that same path.
 */
using MiviZo.GeoPORTAL.Contracts;
using Microsoft.AspNetCore.Http;
using System.Linq;
using System.Net.Http.Headers;
using System.Net.Http.Json;
using System.Text;
using System.Text.Json;

namespace MiviZo.GeoPORTAL.GeoServerServices
{
    /// <summary>
    /// Holds no mutable state of its own, only the two injected services, so every call builds its
    /// requests from a context obtained at call time.
    /// </summary>
    public class StoreService
    {
        /// <summary>
        /// Supplies GeoServerContext instances. Each public method either receives one or calls
        /// CreateAsync itself.
        /// </summary>
        private readonly GeoServerContextFactory _factory;
        /// <summary>
        /// Used to build full layer contracts when listing data, coverage and WMS stores, and to
        /// publish GeoPackage layers. WMTS listing does not use it and builds name-only layer
        /// contracts instead.
        /// </summary>
        private readonly LayerService _layerService;

        /// <summary>
        /// Type strings are matched exactly and case-sensitively against contract.Type. A type that
        /// matches none of them is ignored by AddStore but rejected with an exception by
        /// DeleteStores and DeleteStore.
        /// </summary>
        private const string TYPE_GeoPackage = "GeoPackage";
        private const string TYPE_Shapefile = "Shapefile";
        private const string TYPE_GeoTIFF = "GeoTIFF";
        /// <summary>
        /// The WMS and WMTS values are also sent as the "type" field of the cascaded stores created
        /// below.
        /// </summary>
        private const string TYPE_WMS = "WMS";
        private const string TYPE_WMTS = "WMTS";

        /// <summary>
        /// Both dependencies are required by almost every method. The factory is used for each
        /// request and the layer service during listing.
        /// </summary>
        public StoreService(GeoServerContextFactory factory, LayerService layerService)
        {
            _factory = factory;
            _layerService = layerService;
        }

        // =========================================================
        // MAIN METHODS
        // =========================================================

        public async Task<List<GeoServerStoreContract>> GetAllStores(string workspace)
        {
            // Fetches the four kinds of store one after another on a single context. Any failure,
            // such as a non-success status from one list endpoint, aborts the whole listing, so no
            // partial result is ever returned.
            try
            {
                var context = await _factory.CreateAsync();
                var dataStores = await GetDataStores(workspace, context);
                var coverageStores = await GetCoverageStores(workspace, context);
                var wmsStores = await GetWMSStores(workspace, context);
                var wmtsStores = await GetWMTSStores(workspace, context);

                // The result order is fixed: data stores, then coverage stores, then WMS, then
                // WMTS stores, each in the order GeoServer listed them.
                return dataStores
                    .Concat(coverageStores)
                    .Concat(wmsStores)
                    .Concat(wmtsStores)
                    .ToList();
            }
            catch(Exception ex)
            {
                // The original exception is kept as the inner exception, so the HTTP or parse
                // error stays available to callers.
                throw new Exception("Faild to load stores", ex);
            }
        }

        public async Task AddStore(string workspace, GeoServerStoreContract contract)
        {
            // Dispatches on contract.Type to the matching adder. A type outside the five constants
            // passes through every branch and returns without doing anything or raising an error.
            try
            {
                // The workspace argument overwrites whatever the contract carried. A blank
                // argument therefore makes the adder throw its "Missing workspace" error.
                contract.Workspace = workspace;

                if (contract.Type == TYPE_GeoPackage)
                {
                    // The list of published layer names returned by AddGeoPackageStore is
                    // discarded on this path.
                    await AddGeoPackageStore(contract);
                }
                else if (contract.Type == TYPE_Shapefile)
                {
                    await AddShapeFileStore(contract);
                }
                else if (contract.Type == TYPE_GeoTIFF)
                {
                    await AddGeoTiffStore(contract);
                }
                else if (contract.Type == TYPE_WMS)
                {
                    await AddWMSStore(contract);
                }
                else if (contract.Type == TYPE_WMTS)
                {
                    await AddWMTSStore(contract);
                }
            }
            catch (Exception ex)
            {
                // Wraps the adder's exception as the inner exception, so validation messages such
                // as "Missing Name" are found there and not in this message.
                throw new Exception("Faild to add store", ex);
            }
        }

        /// <summary>
        /// Writes an uploaded file into dataFolderPath and returns its full path. An empty or
        /// missing upload throws. Any failure during the write returns null after removing the
        /// partial file, so callers must check the result for null.
        /// </summary>
        public async Task<string?> AddStoreFile(IFormFile file, string dataFolderPath, string? fileName = null)
        {
            if (file == null || file.Length == 0)
                throw new Exception("No file uploaded");

            string? filePath = null;
            try
            {
                // Only the last path segment of either name is kept. With an explicit fileName of
                // "dem", the file is "<folder>/dem", and a file already there is replaced because
                // of FileMode.Create. Without one, an upload "roads.gpkg" becomes
                // "<guid>_roads.gpkg", so repeated uploads of the same file do not collide.
                string newFileName = !string.IsNullOrEmpty(fileName) ? Path.GetFileName(fileName) : $"{Guid.NewGuid()}_{Path.GetFileName(file.FileName)}";
                filePath = Path.Combine(dataFolderPath, newFileName);

                // Because the stream is declared with using inside the try block, it is disposed
                // before the catch block runs. The partly written file is therefore already closed
                // when the catch deletes it.
                using var stream = new FileStream(filePath, FileMode.Create);
                await file.CopyToAsync(stream);

                // The stream is flushed and closed when the scope ends, after this value is
                // computed but before the caller receives the path.
                return filePath;
            }
            catch (Exception)
            {
                // filePath is still null when the failure happens before the path was built, so
                // the check avoids deleting nothing.
                if (!string.IsNullOrWhiteSpace(filePath) && File.Exists(filePath))
                    System.IO.File.Delete(filePath);

                return null;
            }
        }

        /// <summary>
        /// Processes each entry in list order. File-based stores are looked up first to learn their
        /// file path, the GeoServer store is deleted next, and the local file or folder is removed
        /// last. Reversing this order would lose the path, because it is only readable while the
        /// store exists. An entry with an unsupported type throws and stops the loop, and entries
        /// handled before it stay deleted.
        /// </summary>
        public async Task DeleteStores(string workspace, List<GeoserverStoreDeleteContract> stores)
        {
            try
            {
                var context = await _factory.CreateAsync();

                foreach (var store in stores)
                {
                    // For file-based data stores, the GeoPackage file or shapefile path is read
                    // from the store's connection parameters via Utils.ExtractDataStoreFilePath.
                    if (store.Type == TYPE_Shapefile || store.Type == TYPE_GeoPackage)
                    {
                        string getUrl = $"{context.BaseUrl}/rest/workspaces/{workspace}/datastores/{store.Name}.json";
                        var response = await context.Client.GetAsync(getUrl);

                        // A store whose detail request fails, for example with 404 for an unknown
                        // name, is skipped silently. Neither the store nor any file is touched.
                        if (!response.IsSuccessStatusCode)
                            continue;

                        string json = await response.Content.ReadAsStringAsync();

                        string? dbPath = Utils.ExtractDataStoreFilePath(json);
                        dbPath = Utils.NormalizeFilePath(dbPath);
                        // The store is removed even when no path could be extracted. A blank or
                        // nonexistent path only skips the file step that follows.
                        await DeleteStore(workspace, store, context);

                        if (string.IsNullOrWhiteSpace(dbPath) || !File.Exists(dbPath))
                            continue;

                        // For shapefiles the directory holding the .shp is removed recursively,
                        // which also takes the .dbf, .shx and other sidecar files. Any other store
                        // whose files sit in that same directory loses them as well.
                        if (store.Type == TYPE_Shapefile)
                        {
                            var folder = Path.GetDirectoryName(dbPath);
                            if (!string.IsNullOrWhiteSpace(folder) && Directory.Exists(folder))
                            {
                                Directory.Delete(folder, recursive: true);
                            }
                        }
                        else
                            File.Delete(dbPath);
                    }
                    else if (store.Type == TYPE_GeoTIFF)
                    {
                        // Coverage stores keep their file path in a different place in the JSON,
                        // so Utils.ExtractCoverageStoreFilePath is used. Only that single file is
                        // deleted afterwards.
                        string getUrl = $"{context.BaseUrl}/rest/workspaces/{workspace}/coveragestores/{store.Name}.json";
                        var response = await context.Client.GetAsync(getUrl);

                        if (!response.IsSuccessStatusCode)
                            continue;

                        string json = await response.Content.ReadAsStringAsync();

                        string? filePath = Utils.ExtractCoverageStoreFilePath(json);
                        filePath = Utils.NormalizeFilePath(filePath);
                        await DeleteStore(workspace, store, context);

                        if (!string.IsNullOrWhiteSpace(filePath) && File.Exists(filePath))
                        {
                            File.Delete(filePath);
                        }
                    }
                    else if (store.Type == TYPE_WMS || store.Type == TYPE_WMTS)
                    {
                        // Cascaded WMS and WMTS stores have no local files, so only the GeoServer
                        // entry is removed.
                        await DeleteStore(workspace, store, context);
                    }
                    else
                        throw new Exception("Unsupported store type: " + store.Type);
                }
            }
            catch(Exception ex)
            {
                // Only the message text is carried into the new exception, so callers do not see
                // the original exception type or its inner exceptions.
                throw new Exception(ex.Message);
            }
        }

        public async Task DeleteStore(string workspace, GeoserverStoreDeleteContract store, GeoServerContext? context = null)
        {
            // Reuses the caller's context when one is supplied, as DeleteStores does for every
            // entry.
            context ??= await _factory.CreateAsync();

            // Maps the type to its REST collection. An unsupported type throws before any request
            // is sent.
            string endpoint = store.Type switch
            {
                TYPE_Shapefile or TYPE_GeoPackage => $"datastores/{store.Name}.json",
                TYPE_GeoTIFF => $"coveragestores/{store.Name}.json",
                TYPE_WMS => $"wmsstores/{store.Name}.json",
                TYPE_WMTS => $"wmtsstores/{store.Name}.json",
                _ => throw new Exception("Unsupported type: " + store.Type)
            };

            // Example: workspace "ws", GeoTIFF store "dem" gives
            // "<base>/rest/workspaces/ws/coveragestores/dem.json?recurse=true". With recurse=true,
            // GeoServer also deletes the resources and layers published from the store.
            string url = $"{context.BaseUrl}/rest/workspaces/{workspace}/{endpoint}?recurse=true";

            var response = await context.Client.DeleteAsync(url);
            // A 404 counts as success, so deleting a store that is already gone does nothing.
            if (response.StatusCode == System.Net.HttpStatusCode.NotFound)
                return;

            // Any other non-success status throws HttpRequestException.
            response.EnsureSuccessStatusCode();
        }

        public async Task<bool> StoreNameExists(string workspace, string storeName)
        {
            // A name counts as taken if any of the four collections has a store with it.
            var context = await _factory.CreateAsync();

            // The || operator stops after the data-store check when that check succeeds. The WMS
            // and WMTS checks run only while the result is still false. Example: a name used only
            // by a WMTS store costs four GET requests and returns true.
            bool result = await DataStoreNameExists(workspace, storeName, context)
                || await CoverageStoreNameExists(workspace, storeName, context);

            if (!result) result = await WMSStoreNameExists(workspace, storeName, context);
            if (!result) result = await WMTSStoreNameExists(workspace, storeName, context);
            return result;
        }

        // =========================================================
        // DATA STORES
        // =========================================================

        public async Task<List<GeoServerStoreContract>> GetDataStores(string workspace, GeoServerContext? context = null)
        {
            // Lists the workspace's data stores. For each store it fetches the detail, then the
            // feature-type list, then a layer contract per feature type. Each store therefore
            // costs two extra requests plus one LayerService lookup per feature type.
            context ??= await _factory.CreateAsync();
            string baseUrl = context.BaseUrl;
            var httpClient = context.Client;

            var result = new List<GeoServerStoreContract>();

            string url = $"{baseUrl}/rest/workspaces/{workspace}/datastores";
            var response = await httpClient.GetAsync(url);
            // The listing request itself must succeed, otherwise HttpRequestException is thrown.
            // Failures further down only skip a store or leave its layer list empty.
            response.EnsureSuccessStatusCode();

            string json = await response.Content.ReadAsStringAsync();

            // An empty body or one starting with "<" (XML or HTML rather than JSON) yields an
            // empty list instead of a parse error.
            if (string.IsNullOrWhiteSpace(json) || json.TrimStart().StartsWith("<"))
                return result;

            using var doc = JsonDocument.Parse(json);
            // Expected shape: {"dataStores":{"dataStore":[{"name":...,"href":...}]}}. Any
            // departure, such as the wrapper not being an object, returns an empty list.
            if (!doc.RootElement.TryGetProperty("dataStores", out var storesNode))
                return result;

            if (storesNode.ValueKind != JsonValueKind.Object ||
                !storesNode.TryGetProperty("dataStore", out var stores))
                return result;
            // Only an array of stores is read here. A single store object is not accepted in this
            // position.
            if(stores.ValueKind != JsonValueKind.Array) return result;

            foreach (var storeItem in stores.EnumerateArray())
            {
                if (!storeItem.TryGetProperty("href", out var hrefProp))
                    continue;

                // The listing's href is passed through Utils.RewriteHref against the context base
                // URL before it is requested. The featureTypes URL further down is requested
                // exactly as GeoServer returned it.
                var detailUrl = Utils.RewriteHref(baseUrl, hrefProp.GetString());

                var detailResponse = await httpClient.GetAsync(detailUrl);
                // A failed or non-JSON detail response skips that store. The other stores are
                // still listed.
                if (!detailResponse.IsSuccessStatusCode)
                    continue;

                var detailJson = await detailResponse.Content.ReadAsStringAsync();

                if (string.IsNullOrWhiteSpace(detailJson) || detailJson.TrimStart().StartsWith("<"))
                    continue;

                using var detailDoc = JsonDocument.Parse(detailJson);
                if (!detailDoc.RootElement.TryGetProperty("dataStore", out var dataStore))
                    continue;

                // A missing name or type becomes null, and the store is still added with those
                // null values.
                string? name = dataStore.TryGetProperty("name", out var nameProp) ? nameProp.GetString() : null;
                string? type = dataStore.TryGetProperty("type", out var typeProp) ? typeProp.GetString() : null;

                var layers = new List<GeoServerLayerContract>();

                // In the detail JSON, "featureTypes" is a URL string that must be fetched to get
                // the list, not the list itself.
                if (dataStore.TryGetProperty("featureTypes", out var featureTypesProp))
                {
                    var featureTypesUrl = featureTypesProp.GetString();

                    if (!string.IsNullOrWhiteSpace(featureTypesUrl))
                    {
                        var featureResponse = await httpClient.GetAsync(featureTypesUrl);

                        if (featureResponse.IsSuccessStatusCode)
                        {
                            var featureJson = await featureResponse.Content.ReadAsStringAsync();

                            if (!string.IsNullOrWhiteSpace(featureJson) && !featureJson.TrimStart().StartsWith("<"))
                            {
                                using var featureDoc = JsonDocument.Parse(featureJson);

                                // Feature types are read only when they arrive as an array. A
                                // single featureType object yields no layers.
                                if (featureDoc.RootElement.TryGetProperty("featureTypes", out var featureTypesNode) &&
                                    featureTypesNode.ValueKind == JsonValueKind.Object &&
                                    featureTypesNode.TryGetProperty("featureType", out var featureTypes))
                                {
                                    if (featureTypes.ValueKind == JsonValueKind.Array)
                                    {
                                        foreach (var feature in featureTypes.EnumerateArray())
                                        {
                                            if (!feature.TryGetProperty("name", out var nameElement))
                                                continue;

                                            var layerName = nameElement.GetString();
                                            if (string.IsNullOrWhiteSpace(layerName))
                                                continue;

                                            // Each feature-type name is looked up as a layer in
                                            // the workspace. A null result is dropped, so
                                            // CreatedLayers can hold fewer entries than there are
                                            // feature types.
                                            var layer = await _layerService.GetLayer(workspace, layerName, context);
                                            if (layer != null)
                                                layers.Add(layer);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                // CreatedDate is set to the type's default because the detail JSON is not read for
                // a date. IsSystemDefault is true only for a store named exactly "OSMPackage",
                // compared case-sensitively.
                result.Add(new GeoServerStoreContract
                {
                    Name = name,
                    Workspace = workspace,
                    Type = type,
                    CreatedDate = default,
                    CreatedLayers = layers,
                    IsSystemDefault = name == "OSMPackage"
                });
            }

            return result;
        }

        /// <summary>
        /// Any success status means the store exists, and any error status means it does not.
        /// Network failures propagate as exceptions.
        /// </summary>
        public async Task<bool> DataStoreNameExists(string workspace, string dataStoreName, GeoServerContext? context = null)
        {
            context ??= await _factory.CreateAsync();
            string baseUrl = context.BaseUrl;
            var httpClient = context.Client;

            var response = await httpClient.GetAsync($"{baseUrl}/rest/workspaces/{workspace}/datastores/{dataStoreName}.json");
            return response.IsSuccessStatusCode;
        }

        public async Task<List<string>> AddGeoPackageStore(GeoServerStoreContract contract)
        {
            // Workspace, Name and a non-empty file are validated before anything is written or
            // sent.
            if (string.IsNullOrEmpty(contract.Workspace)) 
                throw new Exception("Missing Workspace");
            if (string.IsNullOrWhiteSpace(contract.Name)) 
                throw new Exception("Missing Name");
            if (contract?.File == null || contract.File.Length == 0) 
                throw new Exception("No file uploaded");
            // Validates the input, stores the upload, registers a datastore pointing at it and
            // publishes one layer per spatial table. Example: store "roads" with tables "lines"
            // and "nodes" publishes and returns "roads_lines" and "roads_nodes", in the order
            // GeoServer listed them.
            var tableNames = new List<string>();

             var context = await _factory.CreateAsync();
             string dataFolder = context.DataFolderPath;
             // No fileName is passed, so the file gets a GUID prefix. The returned path is what
             // the datastore's "database" parameter will point to.
             string? filePath = await AddStoreFile(contract.File, dataFolder);

             await CreateGeoPackageDataStore(contract.Workspace, contract.Name, filePath, context);
             // "available_with_geom" asks GeoServer for the tables in the package that can be
             // published and carry geometry, so tables without geometry are not published.
             var features = 
                 await GetDataStoreFeatureTypes(contract.Workspace, contract.Name, "available_with_geom", context);
            // GetDataStoreFeatureTypes always returns a list, so this branch runs exactly when no
            // spatial table was found.
            if (features?.Count == 0)
             {
                 // The delete contract reuses contract.Type, which is "GeoPackage" when reached
                 // through AddStore. DeleteStore therefore targets the datastores collection.
                 GeoserverStoreDeleteContract deleteContract = 
                     new GeoserverStoreDeleteContract{Name = contract.Name, Type =contract.Type};
                 await DeleteStore(contract.Workspace, deleteContract, context);
                // The store is removed before the file. The exception that follows tells the
                // caller nothing was published.
                File.Delete(filePath);
                throw new Exception("No spatial layers found in GeoPackage");
             }

             // Each table is passed twice around the prefixed layer name. If one layer creation
             // throws, the store and the layers already created remain.
             foreach (var feature in features)
             {
                 string layerName = contract.Name+"_"+feature;
                await _layerService.CreateLayer(contract.Workspace, contract.Name, feature, layerName, feature, context);
                tableNames.Add(layerName);
             }
            return tableNames;
        }

        public async Task CreateGeoPackageDataStore(string workspace, string storeName, string packageFile, GeoServerContext? context = null)
        {
            // Makes sure a GeoPackage datastore called storeName exists and points at packageFile.
            // A failed GET, including 404, goes straight to creation.
            context ??= await _factory.CreateAsync();
            string baseUrl = context.BaseUrl;
            var httpClient = context.Client;
            // Check existing datastore and validate target file path.
            // If the existing datastore points to another file, delete it and recreate.
            string getUrl = $"{baseUrl}/rest/workspaces/{workspace}/datastores/{storeName}.json";
            var response = await httpClient.GetAsync(getUrl);
            if (response.IsSuccessStatusCode)
            {
                string existingJson = await response.Content.ReadAsStringAsync();
                string? existingDbPath = Utils.ExtractDataStoreFilePath(existingJson);

                // Paths are compared case-insensitively after Utils.NormalizeFilePath on both
                // sides. When they match, the store already points at this file and nothing is
                // recreated.
                if (string.Equals(Utils.NormalizeFilePath(existingDbPath), Utils.NormalizeFilePath(packageFile), StringComparison.OrdinalIgnoreCase))
                {
                    return;
                }

                // Target datastore is stale (points to a different file). Force recreate.
                string deleteUrl = getUrl + "?recurse=true";
                // The DELETE uses recurse=true so the layers of the stale store go with it.
                // Otherwise the POST below could collide with the existing name.
                var deleteResponse = await httpClient.DeleteAsync(deleteUrl);
                if (!deleteResponse.IsSuccessStatusCode)
                {
                    string deleteError = await deleteResponse.Content.ReadAsStringAsync();
                    // A failed delete aborts here. No new store is created, and the error message
                    // includes both paths.
                    throw new InvalidOperationException(
                        $"Failed to delete stale datastore {storeName} (existing path '{existingDbPath}', expected '{packageFile}'): {deleteError}");
                }
            }

            // Uses the connection-parameter form of GeoServer's REST API, an "entry" array of
            // {"@key":...,"$":...} pairs. Example result:
            // {"dataStore":{"name":"roads","connectionParameters":{"entry":[{"@key":"dbtype","$":"geopkg"},{"@key":"database","$":"<data>/<guid>_roads.gpkg"}]}}}.
            var payload = new Dictionary<string, object>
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
            };

            // JsonContent.Create uses web serializer defaults, which do not rename dictionary
            // keys. "@key" and "$" are sent exactly as written, with an application/json content
            // type.
            var jsonContent = JsonContent.Create(payload);

            string postUrl = $"{baseUrl}/rest/workspaces/{workspace}/datastores";
            var createResponse = await httpClient.PostAsync(postUrl, jsonContent);

            // A failed creation throws InvalidOperationException carrying GeoServer's response
            // body.
            if (!createResponse.IsSuccessStatusCode)
            {
                string errorMsg = await createResponse.Content.ReadAsStringAsync();
                throw new InvalidOperationException($"Failed to create datastore {storeName}: {errorMsg}");
            }
        }

        public async Task<List<string>> GetDataStoreFeatureTypes(
            string workspace,
            string storeName,
            string? listParam = null,
            GeoServerContext? context = null)
        {
            // Returns feature-type or table names for a data store. The listParam value decides
            // which of two JSON shapes comes back.
            context ??= await _factory.CreateAsync();
            string baseUrl = context.BaseUrl;
            var httpClient = context.Client;

            // Example: listParam "available_with_geom" gives
            // ".../datastores/roads/featuretypes.json?list=available_with_geom". A null or blank
            // listParam requests the configured feature types without a query string.
            string url = $"{baseUrl}/rest/workspaces/{workspace}/datastores/{storeName}/featuretypes.json";
            if (!string.IsNullOrWhiteSpace(listParam))
            {
                url += "?list=" + listParam;
            }

            var response = await httpClient.GetAsync(url);
            // A non-success status throws here, and a non-JSON body makes the parse below throw.
            response.EnsureSuccessStatusCode();

            string jsonString = await response.Content.ReadAsStringAsync();
            using var json = JsonDocument.Parse(jsonString);

            var tableNames = new List<string>();

            // The list shape is {"list":{"string":[...]}}. When it holds one name, "string" comes
            // back as a bare string rather than an array, so both cases are handled.
            if (json.RootElement.TryGetProperty("list", out var listElement)
                && listElement.ValueKind == JsonValueKind.Object)
            {
                if (listElement.TryGetProperty("string", out var stringArray))
                {
                    if (stringArray.ValueKind == JsonValueKind.Array)
                    {
                        foreach (var item in stringArray.EnumerateArray())
                        {
                            tableNames.Add(item.GetString());
                        }
                    }
                    else if (stringArray.ValueKind == JsonValueKind.String)
                    {
                        tableNames.Add(stringArray.GetString());
                    }
                }
            }
            else if (json.RootElement.TryGetProperty("featureTypes", out var ftElement)
                     && ftElement.ValueKind == JsonValueKind.Object
                     && ftElement.TryGetProperty("featureType", out var ftArray))
            {
                if (ftArray.ValueKind == JsonValueKind.Array)
                {
                    foreach (var item in ftArray.EnumerateArray())
                        if (item.TryGetProperty("name", out var nameProp))
                            tableNames.Add(nameProp.GetString());
                }
                else if (ftArray.ValueKind == JsonValueKind.Object)
                {
                    if (ftArray.TryGetProperty("name", out var nameProp))
                        tableNames.Add(nameProp.GetString());
                }
            }

            // If neither shape matches, the result is an empty list rather than an error.
            return tableNames;
        }

        public async Task AddShapeFileStore(GeoServerStoreContract contract)
        {
            // Expects a zip upload. It is extracted into <data>/shapefiles/<name>/, and every .shp
            // inside, searched through all subfolders, becomes its own datastore. Example: name
            // "parcels" with "a.shp" and "sub/b.shp" creates stores "parcels_a" and "parcels_b".
            if (string.IsNullOrWhiteSpace(contract.Workspace))
                throw new Exception("Missing workspace");

            if (string.IsNullOrWhiteSpace(contract.Name))
                throw new Exception("Missing Name");

            if (contract.File == null || contract.File.Length == 0)
                throw new Exception("No file uploaded");

            var context = await _factory.CreateAsync();
            string baseUrl = context.BaseUrl;
            HttpClient httpClient = context.Client;
            string dataFolder = context.DataFolderPath;

            // Path.GetFileName keeps only the last segment of the name, and blank, "." and ".."
            // are rejected. The upload folder is therefore a direct child of the shapefiles
            // folder.
            string folderName = Path.GetFileName(contract.Name);
            if (string.IsNullOrWhiteSpace(folderName) || folderName == "." || folderName == "..")
                throw new Exception("Invalid Name");

            string rootFolder = Path.Combine(dataFolder, "shapefiles", folderName);
            // CreateDirectory also succeeds when the folder exists. A re-upload under the same
            // name extracts over it with overwriteFiles, and older files not in the new zip stay.
            Directory.CreateDirectory(rootFolder);

            // The zip is written inside its own extraction folder, using only the last segment of
            // the uploaded file name.
            string zipPath = Path.Combine(rootFolder, Path.GetFileName(contract.File.FileName));

            // A using block rather than using var is needed here, so the zip is flushed and closed
            // before extraction reads it and before it is deleted.
            using (var fileStream = new FileStream(zipPath, FileMode.Create))
            {
                await contract.File.CopyToAsync(fileStream);
            }

            await System.IO.Compression.ZipFile.ExtractToDirectoryAsync(zipPath, rootFolder, overwriteFiles: true);
            // Removing the zip leaves only the extracted files in the folder.
            System.IO.File.Delete(zipPath);

            var shapfiles = Directory.GetFiles(rootFolder, "*.shp", SearchOption.AllDirectories);

            // Directory.GetFiles returns an empty array rather than null. When no .shp was found,
            // the whole upload folder, extracted files included, is removed before throwing.
            if(shapfiles == null || shapfiles.Length == 0)
            {
                Directory.Delete(rootFolder, recursive: true);
                throw new Exception("No shapefile (.shp) found inside zip");
            }

            foreach (var shpFile in shapfiles) 
            {
                string fileName = Path.GetFileNameWithoutExtension(shpFile);
                // Two .shp files with the same base name in different subfolders map to the same
                // store name.
                string storeName = contract.Name+"_"+fileName;

                string url =
                    $"{baseUrl}/rest/workspaces/{contract.Workspace}/datastores/{storeName}/external.shp";

                // GeoServer's external.shp endpoint takes the local path of an existing file as a
                // plain-text body rather than file content. Setting ContentType replaces
                // StringContent's default header, which includes a charset, with bare text/plain.
                using var content = new StringContent(shpFile);
                content.Headers.ContentType = new MediaTypeHeaderValue("text/plain");

                var response = await httpClient.PutAsync(url, content);

                // The body is read before the status check so it can be included in the error
                // message. A failure stops the loop and leaves earlier stores and the extracted
                // files in place.
                string body = await response.Content.ReadAsStringAsync();

                if (!response.IsSuccessStatusCode)
                {
                    throw new Exception( $"GeoServer external shapefile failed ({response.StatusCode}): {body}" );
                }
            }
        }

        // =========================================================
        // COVERAGE STORES
        // =========================================================

        public async Task<bool> CoverageStoreNameExists(string workspace, string storeName, GeoServerContext? context = null)
        {
            // Same contract as DataStoreNameExists but for the coveragestores collection: any
            // success status means the name is taken.
            context ??= await _factory.CreateAsync();
            string baseUrl = context.BaseUrl;
            var httpClient = context.Client;

            var response = await httpClient.GetAsync($"{baseUrl}/rest/workspaces/{workspace}/coveragestores/{storeName}.json");
            return response.IsSuccessStatusCode;
        }

        public async Task<List<GeoServerStoreContract>> GetCoverageStores(string workspace, GeoServerContext? context = null)
        {
            // Follows GetDataStores for coverage stores: listing, detail via the rewritten href,
            // then the coverages URL, whose names are resolved to layers through LayerService.
            context ??= await _factory.CreateAsync();

            string baseUrl = context.BaseUrl;
            var httpClient = context.Client;

            var result = new List<GeoServerStoreContract>();

            string url = $"{baseUrl}/rest/workspaces/{workspace}/coveragestores";
            var response = await httpClient.GetAsync(url);
            response.EnsureSuccessStatusCode();

            string json = await response.Content.ReadAsStringAsync();

            // Empty or "<"-prefixed responses yield an empty list, as in the data-store listing.
            if (string.IsNullOrWhiteSpace(json) || json.TrimStart().StartsWith("<"))
                return result;

            using var doc = JsonDocument.Parse(json);
            // Expected shape: {"coverageStores":{"coverageStore":[...]}}. Only an array of stores
            // is read.
            if (!doc.RootElement.TryGetProperty("coverageStores", out var storesNode))
                return result;

            if (storesNode.ValueKind != JsonValueKind.Object ||
                !storesNode.TryGetProperty("coverageStore", out var stores))
                return result;

            if (stores.ValueKind != JsonValueKind.Array)
                return result;

            foreach (var storeItem in stores.EnumerateArray())
            {
                if (!storeItem.TryGetProperty("href", out var hrefProp))
                    continue;

                var detailUrl = Utils.RewriteHref(baseUrl, hrefProp.GetString());

                var detailResponse = await httpClient.GetAsync(detailUrl);
                if (!detailResponse.IsSuccessStatusCode)
                    continue;

                var detailJson = await detailResponse.Content.ReadAsStringAsync();

                if (string.IsNullOrWhiteSpace(detailJson) || detailJson.TrimStart().StartsWith("<"))
                    continue;

                using var detailDoc = JsonDocument.Parse(detailJson);
                if (!detailDoc.RootElement.TryGetProperty("coverageStore", out var coverageStore))
                    continue;

                string? storeName = coverageStore.TryGetProperty("name", out var nameProp) ? nameProp.GetString() : null;
                string? storeType = coverageStore.TryGetProperty("type", out var typeProp) ? typeProp.GetString() : null;

                var layers = new List<GeoServerLayerContract>();

                // In the detail, "coverages" is a URL string that is requested as given, without
                // RewriteHref.
                if (coverageStore.TryGetProperty("coverages", out var coveragesProp))
                {
                    var coveragesUrl = coveragesProp.GetString();

                    if (!string.IsNullOrWhiteSpace(coveragesUrl))
                    {
                        var coveragesResponse = await httpClient.GetAsync(coveragesUrl);

                        if (coveragesResponse.IsSuccessStatusCode)
                        {
                            var coveragesJson = await coveragesResponse.Content.ReadAsStringAsync();

                            if (!string.IsNullOrWhiteSpace(coveragesJson) && !coveragesJson.TrimStart().StartsWith("<"))
                            {
                                using var coveragesDoc = JsonDocument.Parse(coveragesJson);

                                if (coveragesDoc.RootElement.TryGetProperty("coverages", out var coveragesNode) &&
                                    coveragesNode.ValueKind == JsonValueKind.Object &&
                                    coveragesNode.TryGetProperty("coverage", out var coverages))
                                {
                                    if (coverages.ValueKind == JsonValueKind.Array)
                                    {
                                        foreach (var coverage in coverages.EnumerateArray())
                                        {
                                            if (!coverage.TryGetProperty("name", out var name))
                                                continue;

                                            var layerName = name.GetString();
                                            if (string.IsNullOrWhiteSpace(layerName))
                                                continue;

                                            // Coverage names are looked up as layers in the
                                            // workspace, and null results are dropped.
                                            var layer = await _layerService.GetLayer(workspace, layerName, context);
                                            if (layer != null)
                                                layers.Add(layer);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                // Unlike data stores, CreatedDate and IsSystemDefault are not set here.
                result.Add(new GeoServerStoreContract
                {
                    Name = storeName,
                    Workspace = workspace,
                    Type = storeType,                    
                    CreatedLayers = layers
                });
            }

            return result;
        }

        public async Task AddGeoTiffStore(GeoServerStoreContract contract)
        {
            // Saves the upload under the data folder and registers a coverage store of the same
            // name that points at it. If registration fails, the saved file stays on disk.
            if (string.IsNullOrWhiteSpace(contract.Workspace)) 
                throw new Exception("Missing workspace");
            if (string.IsNullOrWhiteSpace(contract.Name)) 
                throw new Exception("Missing Name");
            if (contract.File == null || contract.File.Length == 0) 
                throw new Exception("No file uploaded");

             var context = await _factory.CreateAsync();
             HttpClient httpClient = context.Client;
             string baseUrl = context.BaseUrl;
             string dataFolder = context.DataFolderPath;
             // contract.Name doubles as the file name, with only its last segment kept and no GUID
             // prefix. Example: Name "dem" writes "<data>/dem", replacing any earlier file of that
             // name, and the store is also called "dem".
             string? filePath = await AddStoreFile(contract.File, dataFolder, contract.Name);
             
             // AddStoreFile returns null when the write failed, and that case is turned into an
             // exception here.
             if (string.IsNullOrWhiteSpace(filePath))
                 throw new Exception("Missing file path");

             if (!System.IO.File.Exists(filePath))
                 throw new Exception("File does not exist: " + filePath);

             // Example: workspace "ws", name "dem" gives
             // ".../workspaces/ws/coveragestores/dem/external.geotiff". As with shapefiles, the
             // body is the local path, not the file bytes.
             string url =
                 $"{baseUrl}/rest/workspaces/{contract.Workspace}/coveragestores/{contract.Name}/external.geotiff";

             using var content = new StringContent(filePath);
             content.Headers.ContentType = new MediaTypeHeaderValue("text/plain");

             var response = await httpClient.PutAsync(url, content);

             string body = await response.Content.ReadAsStringAsync();

             // Any non-success status throws with the status code and GeoServer's response body.
             if (!response.IsSuccessStatusCode)
                 throw new Exception(
                     $"GeoServer upload failed ({response.StatusCode}): {body}"
                 );
        }

        // =========================================================
        // WMS / WMTS STORES
        // =========================================================

        public async Task<bool> WMSStoreNameExists(string workspace, string storeName, GeoServerContext? context = null)
        {
            // Checks the wmsstores collection. Any success status means the name is taken.
            context ??= await _factory.CreateAsync();

            var response = await context.Client.GetAsync($"{context.BaseUrl}/rest/workspaces/{workspace}/wmsstores/{storeName}.json");
            return response.IsSuccessStatusCode;
        }

        public async Task<List<GeoServerStoreContract>> GetWMSStores(string workspace, GeoServerContext? context = null)
        {
            // Follows the same listing pattern for WMS stores: listing, detail via the rewritten
            // href, then the wmslayers URL.
            context ??= await _factory.CreateAsync();

            string baseUrl = context.BaseUrl;
            var httpClient = context.Client;

            var result = new List<GeoServerStoreContract>();

            string url = $"{baseUrl}/rest/workspaces/{workspace}/wmsstores";
            var response = await httpClient.GetAsync(url);
            response.EnsureSuccessStatusCode();

            string json = await response.Content.ReadAsStringAsync();

            if (string.IsNullOrWhiteSpace(json) || json.TrimStart().StartsWith("<"))
                return result;

            using var doc = JsonDocument.Parse(json);
            // Expected shape: {"wmsStores":{"wmsStore":[...]}}. Only an array of stores is read.
            if (!doc.RootElement.TryGetProperty("wmsStores", out var storesNode))
                return result;

            if (storesNode.ValueKind != JsonValueKind.Object ||
                !storesNode.TryGetProperty("wmsStore", out var stores))
                return result;

            if (stores.ValueKind != JsonValueKind.Array)
                return result;

            foreach (var storeItem in stores.EnumerateArray())
            {
                if (!storeItem.TryGetProperty("href", out var hrefProp))
                    continue;

                var detailUrl = Utils.RewriteHref(baseUrl, hrefProp.GetString());

                var detailResponse = await httpClient.GetAsync(detailUrl);
                if (!detailResponse.IsSuccessStatusCode)
                    continue;

                var detailJson = await detailResponse.Content.ReadAsStringAsync();

                using var detailDoc = JsonDocument.Parse(detailJson);
                if (!detailDoc.RootElement.TryGetProperty("wmsStore", out var wmsStore))
                    continue;

                string? storeName = wmsStore.TryGetProperty("name", out var nameProp) ? nameProp.GetString() : null;
                string? storeType = wmsStore.TryGetProperty("type", out var typeProp) ? typeProp.GetString() : null;

                var layerList = new List<GeoServerLayerContract>();

                // In the detail, "wmslayers" is a URL string. Its response has the shape
                // {"wmsLayers":{"wmsLayer":[{"name":...}]}}, and only the array form is read.
                if (wmsStore.TryGetProperty("wmslayers", out var layersProp))
                {
                    var layersUrl = layersProp.GetString();

                    if (!string.IsNullOrWhiteSpace(layersUrl))
                    {
                        var layersResponse = await httpClient.GetAsync(layersUrl);

                        if (layersResponse.IsSuccessStatusCode)
                        {
                            var layersJson = await layersResponse.Content.ReadAsStringAsync();

                            if (!string.IsNullOrWhiteSpace(layersJson) && !layersJson.TrimStart().StartsWith("<"))
                            {
                                using var layersDoc = JsonDocument.Parse(layersJson);

                                if (layersDoc.RootElement.TryGetProperty("wmsLayers", out var wmsLayers) && 
                                    wmsLayers.ValueKind == JsonValueKind.Object &&
                                    wmsLayers.TryGetProperty("wmsLayer", out var layers))
                                {
                                    if (layers.ValueKind == JsonValueKind.Array)
                                    {
                                        foreach (var layerItem in layers.EnumerateArray())
                                        {
                                            if (!layerItem.TryGetProperty("name", out var layerNameProp))
                                                continue;

                                            var layerName = layerNameProp.GetString();
                                            if (string.IsNullOrWhiteSpace(layerName))
                                                continue;

                                            // Each remote layer name is resolved through
                                            // LayerService, and names without a layer contract are
                                            // dropped.
                                            var layer = await _layerService.GetLayer(workspace, layerName, context);
                                            if (layer != null)
                                                layerList.Add(layer);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                result.Add(new GeoServerStoreContract
                {
                    Name = storeName,
                    Workspace = workspace,
                    Type = storeType,
                    CreatedLayers = layerList
                });
            }

            return result;
        }

        public async Task AddWMSStore(GeoServerStoreContract contract)
        {
            // Creates a cascaded WMS store from contract.Url, then publishes each entry of
            // contract.Layers. Example: store "base" with layers ["roads"] publishes "base_roads",
            // with "roads" as native name and title.
            if (string.IsNullOrWhiteSpace(contract.Workspace)) 
                throw new Exception("Missing Workspace");

            if (string.IsNullOrWhiteSpace(contract.Name)) 
                throw new Exception("Missing Name");

            if (string.IsNullOrWhiteSpace(contract.Url)) 
                throw new Exception("Missing url");

            var context = await _factory.CreateAsync();
            HttpClient httpClient = context.Client;
            string baseUrl = context.BaseUrl;

            // JsonContent does not rename dictionary keys, so "capabilitiesURL" and the nested
            // workspace object are sent exactly as written.
            var wmsStore = new Dictionary<string, object>
            {
                ["name"] = contract.Name,
                ["type"] = TYPE_WMS,
                ["enabled"] = true,
                ["capabilitiesURL"] = contract.Url,
                ["workspace"] = new Dictionary<string, string>
                {
                    ["name"] = contract.Workspace
                }
            };

            // Credentials for the remote service are added only when present, so blank values
            // never appear in the JSON.
            if (!string.IsNullOrWhiteSpace(contract.UserName))
            {
                wmsStore["username"] = contract.UserName;
            }

            if (!string.IsNullOrWhiteSpace(contract.Password))
            {
                wmsStore["password"] = contract.Password;
            }


            // GeoServer expects the store object wrapped under a "wmsStore" root key.
            var body = new Dictionary<string, object> { ["wmsStore"] = wmsStore };
            
            var jsonContent = JsonContent.Create(body);

            string url = $"{baseUrl}/rest/workspaces/{contract.Workspace}/wmsstores";

            var response = await httpClient.PostAsync(url, jsonContent);

            // A failed store creation throws before any layer is attempted.
            if (!response.IsSuccessStatusCode)
            {
                string error = await response.Content.ReadAsStringAsync();
                throw new Exception("Failed to create WMS store: " + error);
            }

            // No context is passed, so each layer call creates its own. If one layer fails, the
            // store and the layers before it remain.
            foreach (var layer in contract.Layers)
            {
                string layerName = contract.Name + "_" + layer;
                await CreateWMSLayer(contract.Workspace, contract.Name, layer, layerName, layer);
            }
        }

        public async Task CreateWMSLayer(
            string workspace,
            string storeName,
            string nativeName,
            string layerName,
            string title,
            GeoServerContext? context = null)
        {
            // Publishes one remote layer of an existing WMS store.
            context ??= await _factory.CreateAsync();

            string url =
                $"{context.BaseUrl}/rest/workspaces/{workspace}/wmsstores/{storeName}/wmslayers";

            // The anonymous object's property names are already lower camel case, so the web
            // naming policy leaves them unchanged. The body is
            // {"wmsLayer":{"name":...,"nativeName":...,"title":...}}.
            var json = JsonContent.Create(new
            {
                wmsLayer = new
                {
                    name = layerName,
                    nativeName = nativeName,
                    title = title
                }
            });

            var response = await context.Client.PostAsync(url, json);

            string body = await response.Content.ReadAsStringAsync();

            // The response body is included in the exception on any non-success status.
            if (!response.IsSuccessStatusCode)
                throw new Exception("Failed to create WMS Layer: " + body);
        }


        public async Task<bool> WMTSStoreNameExists(string workspace, string storeName, GeoServerContext? context = null)
        {
            // Checks the wmtsstores collection. Any success status means the name is taken.
            context ??= await _factory.CreateAsync();

            var response = await context.Client.GetAsync($"{context.BaseUrl}/rest/workspaces/{workspace}/wmtsstores/{storeName}.json");
            return response.IsSuccessStatusCode;
        }

        public async Task<List<GeoServerStoreContract>> GetWMTSStores(string workspace, GeoServerContext? context = null)
        {
            // Lists WMTS stores and their layers. Unlike the other listings, GetProperty on
            // "href", "wmtsStore" and "name" throws KeyNotFoundException when the property is
            // missing, which ends the whole listing instead of skipping one store.
            context ??= await _factory.CreateAsync();
            string baseUrl = context.BaseUrl;
            var httpClient = context.Client;

            string getUrl = baseUrl + "/rest/workspaces/" + workspace + "/wmtsstores";
            var response = await httpClient.GetAsync(getUrl);

            // The listing request must succeed. Otherwise HttpRequestException is thrown before
            // any parsing.
            response.EnsureSuccessStatusCode();

            var result = new List<GeoServerStoreContract>();

            string json = await response.Content.ReadAsStringAsync();

            if (string.IsNullOrWhiteSpace(json) || json.TrimStart().StartsWith('<'))
                return result;

            using var doc = JsonDocument.Parse(json);

            // Expected shape: {"wmtsStores":{"wmtsStore":[...]}}. Each check returns an empty list
            // on mismatch.
            if (!doc.RootElement.TryGetProperty("wmtsStores", out var storesNode))
                return result;

            if (storesNode.ValueKind != JsonValueKind.Object)
                return result;

            if (!storesNode.TryGetProperty("wmtsStore", out var stores))
                return result;

            if (stores.ValueKind != JsonValueKind.Array)
                return result;

            foreach (var item in stores.EnumerateArray())
            {
                // An href that is present but blank skips the store.
                string href = item.GetProperty("href").GetString();
                if (string.IsNullOrWhiteSpace(href))
                    continue;

                var detailUrl = Utils.RewriteHref(baseUrl, href);

                var detailResp = await httpClient.GetAsync(detailUrl);
                if (!detailResp.IsSuccessStatusCode)
                    continue;

                var detailJson = await detailResp.Content.ReadAsStringAsync();
                if (string.IsNullOrWhiteSpace(detailJson) || detailJson.TrimStart().StartsWith('<'))
                    continue;

                using var detailDoc = JsonDocument.Parse(detailJson);
                var store = detailDoc.RootElement.GetProperty("wmtsStore");

                string name = store.GetProperty("name").GetString();
                string? type = store.TryGetProperty("type", out var t) ? t.GetString() : null;
                // In a WMTS store's detail, the layer list URL sits under "layers", not under a
                // type-specific name.
                string? wmtsLayersUrl = store.TryGetProperty("layers", out var layersProp) ? layersProp.GetString() : null;
                string? capabilitiesURL = store.TryGetProperty("capabilitiesURL", out var capabilitiesProp) ? capabilitiesProp.GetString() : null;

                var layertList = new List<GeoServerLayerContract>();

                if (!string.IsNullOrWhiteSpace(wmtsLayersUrl))
                {
                    var layersResponse = await httpClient.GetAsync(wmtsLayersUrl);

                    if (layersResponse.IsSuccessStatusCode)
                    {
                        var layersJson = await layersResponse.Content.ReadAsStringAsync();

                         if (!string.IsNullOrWhiteSpace(layersJson) && !layersJson.TrimStart().StartsWith('<'))
                         {
                            using var layersDoc = JsonDocument.Parse(layersJson);
                            if (layersDoc.RootElement.TryGetProperty("wmtsLayers", out var root) &&
                                root.ValueKind == JsonValueKind.Object &&
                                root.TryGetProperty("wmtsLayer", out var items))
                            {
                                // WMTS layers arrive either as an array or, for a single layer, as
                                // an object. Both forms are handled.
                                if (items.ValueKind == JsonValueKind.Array)
                                {
                                    foreach (var c in items.EnumerateArray())
                                    {
                                        // These contracts carry only the layer name. LayerService
                                        // is not consulted, so no other layer fields are filled
                                        // in.
                                        var layerContract = new GeoServerLayerContract();
                                        string? nameVal = c.TryGetProperty("name", out var n) ? n.GetString() : null;
                                        if(!string.IsNullOrWhiteSpace(nameVal))
                                        {
                                            layerContract.Name = nameVal;
                                            layertList.Add(layerContract);
                                        }
                                    }
                                }
                                else if (items.ValueKind == JsonValueKind.Object)
                                {
                                    var layerContract = new GeoServerLayerContract();
                                    string? nameVal = items.TryGetProperty("name", out var n) ? n.GetString() : null;
                                    if (!string.IsNullOrWhiteSpace(nameVal))
                                    {
                                        layerContract.Name = nameVal;
                                        layertList.Add(layerContract);
                                    }
                                }
                            }
                         }
                    }
                }

                // Stores whose layers request fails still appear, with an empty CreatedLayers
                // list.
                result.Add(new GeoServerStoreContract
                {
                    Name = name,
                    Workspace = workspace,
                    Type = type,
                    CreatedLayers = layertList
                });
            }
            return result;
        }

        public async Task AddWMTSStore(GeoServerStoreContract contract)
        {            
            // Mirrors AddWMSStore for WMTS: it validates the input, posts the store and then
            // publishes each entry of contract.Layers as "<store>_<remote name>".
            if (string.IsNullOrWhiteSpace(contract.Workspace))
                throw new Exception("Missing Workspace");

            if (string.IsNullOrWhiteSpace(contract.Name))
                throw new Exception("Missing Name");

            if (string.IsNullOrWhiteSpace(contract.Url))
                throw new Exception("Missing url");

            var context = await _factory.CreateAsync();
            HttpClient httpClient = context.Client;
            string baseUrl = context.BaseUrl;

            // Same payload as the WMS store apart from the type constant, and wrapped under
            // "wmtsStore".
            var wmtsStore = new Dictionary<string, object>
            {
                ["name"] = contract.Name,
                ["type"] = TYPE_WMTS,
                ["enabled"] = true,
                ["capabilitiesURL"] = contract.Url,
                ["workspace"] = new Dictionary<string, string>
                {
                    ["name"] = contract.Workspace
                }
            };

            // Optional credentials for the remote service are sent only when non-blank.
            if (!string.IsNullOrWhiteSpace(contract.UserName))
            {
                wmtsStore["username"] = contract.UserName;
            }

            if (!string.IsNullOrWhiteSpace(contract.Password))
            {
                wmtsStore["password"] = contract.Password;
            }

            var body = new Dictionary<string, object> { ["wmtsStore"] = wmtsStore };

            
            var jsonContent = JsonContent.Create(body);

            string url = $"{baseUrl}/rest/workspaces/{contract.Workspace}/wmtsstores";
            var response = await httpClient.PostAsync(url, jsonContent);

            // A failed store creation throws with GeoServer's response body, and no layers are
            // attempted.
            if (!response.IsSuccessStatusCode)
            {
                string error = await response.Content.ReadAsStringAsync();
                throw new Exception("Failed to create WMTS store: " + error);
            }

            // Each layer call creates its own context. If one fails, the store and earlier layers
            // remain.
            foreach (var layer in contract.Layers)
            {
                string layerName = contract.Name + "_" + layer;
                await CreateWMTSLayer(contract.Workspace, contract.Name, layer, layerName, layer);
            }
        }

        public async Task CreateWMTSLayer(
            string workspace,
            string storeName,
            string nativeName,  
            string layerName, 
            string title,     
            GeoServerContext? context = null)
        {
            context ??= await _factory.CreateAsync();
            
            // The collection path is ".../wmtsstores/{store}/layers", matching the "layers" URL
            // that GetWMTSStores reads, not a wmtslayers segment.
            string url = 
                $"{context.BaseUrl}/rest/workspaces/{workspace}/wmtsstores/{storeName}/layers";

            // The body is {"wmtsLayer":{"name":...,"nativeName":...,"title":...}}. The property
            // names are sent unchanged.
            var json = JsonContent.Create(new
            {
                wmtsLayer = new
                {
                    name = layerName,
                    nativeName = nativeName,
                    title = title
                }
            });

            var response = await context.Client.PostAsync(url, json);

            string body = await response.Content.ReadAsStringAsync();

            // The response body is read first so it can be included in the exception when creation
            // fails.
            if (!response.IsSuccessStatusCode)
                throw new Exception("Failed to create WMTS Layer: " + body);
        }
    }
}
