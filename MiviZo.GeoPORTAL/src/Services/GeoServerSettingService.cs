/*
 * Checks for and creates basemap layers on a GeoServer. Connection data comes either from the
 * stored GeoPortal settings (URL and user name, plus a password decrypted from the site settings)
 * or from a form contract, and InitializeManual is given those values before CheckConnection runs.
 * SetupGeoServer builds the default workspace, a GeoPackage data store, styles, one layer per
 * fixed table name and a layer group ordered by LayerOrderMap. SetupAllBasemaps then adds one
 * layer group per style set, with layers prefixed by the basemap name and ordered by the matching
 * map. File locations come from the GeoPORTAL:DataPath and GeoPORTAL:ContainerDataPath
 * configuration keys.
 */
using MiviZo.GeoPORTAL.Contracts;
using MiviZo.GeoPORTAL.GeoServerServices;
using Common.Encryption;
using DomainServices;
using DomainServices.Contracts.Administration.GeoPortal;
using DomainServices.Settings.Shared;
using DomainServices.Settings.Sites;
using Microsoft.Extensions.Configuration;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;
using ISiteSettingsProvider = DomainServices.Settings.Sites.ISiteSettingsProvider;

namespace MiviZo.GeoPORTAL.Services
{
    /// <summary>
    /// Holds no mutable state of its own: every public method re-reads configuration, stored
    /// settings and the file system on each call, so results follow changes to those sources
    /// without restarting.
    /// </summary>
    public class GeoServerSettingService
    {
        private readonly IHttpClientFactory _httpFactory;
        private readonly GeoServerContextFactory _factory;
        private readonly Interfaces.Administration.GeoPortal.IGeoPortalSettingService _geoSettingService;
        private readonly GeoServerService _geoServerService;
        private readonly IConfiguration _configuration;
        private readonly ISiteSettingsProvider _siteSettingsProvider;
        private readonly WorkspaceService _workspaceService;
        private readonly LayerService _layerService;
        private readonly StyleService _styleService;

        /// <summary>
        /// The one data store name used both by SetupGeoServer and by every basemap that
        /// CreateBasemap builds, so all basemaps draw from the same GeoPackage tables.
        /// </summary>
        private const string DatastoreNamePackage = "OSMPackage";
        private const string DefaultWorkspace = "MiviZo";
        private const string DefaultBasemap = "MiviZoBasemap";
        private const string PackageFileName = "OSM_Package.gpkg";
        /// <summary>
        /// Configuration key for the local data folder; the package file, the styles root and the
        /// default-style folder are all resolved beneath it.
        /// </summary>
        private const string GeoPortalDataPath = "GeoPORTAL:DataPath";

        /// <summary>
        /// Drawing rank for the unprefixed layers of the default basemap. A lower number puts the
        /// layer earlier in the list passed to CreateLayerGroup. It holds the same 19 names that
        /// GetAllTablesAndViews returns.
        /// </summary>
        private static readonly Dictionary<string, int> LayerOrderMap = new()
        {
            { "boundary", 0 },
            { "forestpark", 1 },
            { "water", 2 },
            { "lakes", 3 },
            { "waterway", 4 },
            { "amenity", 5 },
            { "pedestrian", 6 },
            { "minor_roads", 7 },
            { "roads", 8 },
            { "rails", 9 },
            { "trunk_primary", 10 },
            { "trunk_main", 11 },
            { "motorway", 12 },
            { "buildings", 13 },
            { "subdistricts", 14 },
            { "districts", 15 },
            { "settlements", 16 },
            { "states", 17 },
            { "below_sub_dist", 18 }
        };

        /// <summary>
        /// Rank per layer for the carto basemap. Keys are the table names with the "carto_" prefix
        /// that CreateBasemap adds, so the keys must be changed together with that naming or every
        /// layer falls to the end.
        /// </summary>
        private static readonly Dictionary<string, int> LayerOrderMap_Carto = new()
        {
            { "carto_states", 0 },
            { "carto_districts", 1 },
            { "carto_subdistricts", 2 },
            { "carto_below_sub_dist", 3 },
            { "carto_forestpark", 4 },
            { "carto_water", 5 },
            { "carto_lakes", 6 },
            { "carto_waterway", 7 },
            { "carto_pedestrian", 8 },
            { "carto_buildings", 9 },
            { "carto_minor_roads", 10 },
            { "carto_roads", 11 },
            { "carto_rails", 12 },
            { "carto_trunk_primary", 13 },
            { "carto_trunk_main", 14 },
            { "carto_motorway", 15 },
            { "carto_boundary", 16 },
            { "carto_settlements", 17 },
            { "carto_amenity", 18 }
        };

        /// <summary>
        /// Same layout as the carto map, with the "positron_" prefix and buildings and amenity
        /// placed lower in the stack.
        /// </summary>
        private static readonly Dictionary<string, int> LayerOrderMap_Positron = new()
        {
            { "positron_states", 0 },
            { "positron_districts", 1 },
            { "positron_subdistricts", 2 },
            { "positron_below_sub_dist", 3 },
            { "positron_forestpark", 4 },
            { "positron_water", 5 },
            { "positron_lakes", 6 },
            { "positron_waterway", 7 },
            { "positron_buildings", 8 },
            { "positron_amenity", 9 },
            { "positron_pedestrian", 10 },
            { "positron_minor_roads", 11 },
            { "positron_roads", 12 },
            { "positron_rails", 13 },
            { "positron_trunk_primary", 14 },
            { "positron_trunk_main", 15 },
            { "positron_motorway", 16 },
            { "positron_boundary", 17 },
            { "positron_settlements", 18 }
        };

        /// <summary>
        /// Same ranks as the positron map, under the "darkmatter_" prefix.
        /// </summary>
        private static readonly Dictionary<string, int> LayerOrderMap_DarkMatter = new()
        {
            { "darkmatter_states", 0 },
            { "darkmatter_districts", 1 },
            { "darkmatter_subdistricts", 2 },
            { "darkmatter_below_sub_dist", 3 },
            { "darkmatter_forestpark", 4 },
            { "darkmatter_water", 5 },
            { "darkmatter_lakes", 6 },
            { "darkmatter_waterway", 7 },
            { "darkmatter_buildings", 8 },
            { "darkmatter_amenity", 9 },
            { "darkmatter_pedestrian", 10 },
            { "darkmatter_minor_roads", 11 },
            { "darkmatter_roads", 12 },
            { "darkmatter_rails", 13 },
            { "darkmatter_trunk_primary", 14 },
            { "darkmatter_trunk_main", 15 },
            { "darkmatter_motorway", 16 },
            { "darkmatter_boundary", 17 },
            { "darkmatter_settlements", 18 }
        };

        /// <summary>
        /// Same layout as the carto map, with the "google_" prefix, except that buildings rank
        /// before pedestrian.
        /// </summary>
        private static readonly Dictionary<string, int> LayerOrderMap_Google = new()
        {
            { "google_states", 0 },
            { "google_districts", 1 },
            { "google_subdistricts", 2 },
            { "google_below_sub_dist", 3 },
            { "google_forestpark", 4 },
            { "google_water", 5 },
            { "google_lakes", 6 },
            { "google_waterway", 7 },
            { "google_buildings", 8 },
            { "google_pedestrian", 9 },
            { "google_minor_roads", 10 },
            { "google_roads", 11 },
            { "google_rails", 12 },
            { "google_trunk_primary", 13 },
            { "google_trunk_main", 14 },
            { "google_motorway", 15 },
            { "google_boundary", 16 },
            { "google_settlements", 17 },
            { "google_amenity", 18 }
        };
        /// <summary>
        /// Each name is used three ways: as a subfolder of the styles root, as the layer group
        /// name, and as the prefix of layer and style names. It must also match a case in
        /// SortLayersByBasemap for the ordering to apply.
        /// </summary>
        private static readonly string[] AvailableBasemaps =
        {
            "carto",
            "positron",
            "darkmatter",
            "google"
        };

        public GeoServerSettingService(
            IHttpClientFactory httpFactory,
            GeoServerContextFactory factory,
            Interfaces.Administration.GeoPortal.IGeoPortalSettingService geoSettingService,
            GeoServerService geoServerService,
            IConfiguration configuration,
            ISiteSettingsProvider siteSettingsProvider,
            WorkspaceService workspaceService,
            LayerService layerService,
            StyleService styleService)
        {
            _httpFactory = httpFactory;
            _factory = factory;
            _geoSettingService = geoSettingService;
            _geoServerService = geoServerService;
            _configuration = configuration;
            _siteSettingsProvider = siteSettingsProvider;
            _workspaceService = workspaceService;
            _layerService = layerService;
            _styleService = styleService;
        }

        public async Task<bool> CheckConnection(GeoServerContext context = null)
        {
            // Without a supplied context, a fresh one is built by the factory, so the check uses
            // whatever connection data the factory reads at that moment.
            var ctx = context ?? await _factory.CreateAsync();

            // The version endpoint is a cheap authenticated REST call; any non-2xx status, such as
            // 401 for bad credentials, yields false. Network exceptions are not caught here and
            // reach the caller.
            var request = new HttpRequestMessage(
                HttpMethod.Get,
                $"{ctx.BaseUrl}/rest/about/version");

            HttpResponseMessage response = await ctx.Client.SendAsync(request);
            return response.IsSuccessStatusCode;
        }

        /// <summary>
        /// Tests connection data from a form before it is saved. Unlike the other overload, it uses
        /// its own HttpClient and turns any exception into false, so an unreachable host reads as a
        /// failed check rather than an error.
        /// </summary>
        public async Task<bool> CheckConnection(GeoPortalInputContract contract)
        {
            if (contract == null || string.IsNullOrWhiteSpace(contract.ServerUrl))
                throw new ArgumentException("ServerUrl is missing", nameof(contract));

            // Trimming the trailing slash keeps the request URL free of a double slash and lets
            // IsStoredServerUrl compare it against the stored URL trimmed the same way.
            string baseUrl = contract.ServerUrl.TrimEnd('/');
            string username = contract.UserName ?? string.Empty;
            string password;

            // Password choice: a newly typed password wins. Otherwise the stored, decrypted
            // password is reused, but only when the form still points at the stored server, so a
            // saved password is never sent to a different URL. In any other case the password is
            // empty.
            if (contract.PasswordChanged && !string.IsNullOrEmpty(contract.Password))
            {
                password = contract.Password;
            }
            else if (await IsStoredServerUrl(baseUrl))
            {
                var setting = await _siteSettingsProvider.GetValueAsync(c => c.GeoPortalSettings);
                password = DecryptPassword(setting);
            }
            else
            {
                password = string.Empty;
            }

            HttpClient httpClient = _httpFactory.CreateClient();

            // HTTP Basic credentials are Base64 of "user:password". Encoding.ASCII turns any
            // non-ASCII character into '?', so such passwords are sent altered.
            string credentials = Convert.ToBase64String(
                Encoding.ASCII.GetBytes($"{username}:{password}"));

            // The header is set on this client's defaults rather than on the request, so it
            // applies only to clients made by this call.
            httpClient.DefaultRequestHeaders.Authorization =
                new AuthenticationHeaderValue("Basic", credentials);

            try
            {
                var request = new HttpRequestMessage(
                    HttpMethod.Get,
                    $"{baseUrl}/rest/about/version");

                HttpResponseMessage response = await httpClient.SendAsync(request);
                return response.IsSuccessStatusCode;
            }
            catch
            {
                return false;
            }
        }

        private async Task<bool> IsStoredServerUrl(string baseUrl)
        {
            GeoPortalFormContract? stored;
            try
            {
                stored = await _geoSettingService.GetAsync();
            }
            catch
            {
                return false;
            }

            if (stored == null || string.IsNullOrWhiteSpace(stored.ServerUrl))
                return false;

            return string.Equals(stored.ServerUrl.TrimEnd('/'), baseUrl, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Reports whether the default style folder resolves and has at least one file directly
        /// inside it; files in its subfolders are not counted.
        /// </summary>
        public bool CheckStyleFiles()
        {
            string basemapStylesPath = GetDefaultBasemapStylesPath();

            if (string.IsNullOrEmpty(basemapStylesPath))
                return false;

            if (!Directory.EnumerateFiles(basemapStylesPath).Any())
                return false;

            return true;
        }

        /// <summary>
        /// True when the package file exists under the configured data path; GetOSMPackagePath
        /// returns null when the file is absent or the path is unset.
        /// </summary>
        public bool CheckOSMData()
        {
            string packagePath = GetOSMPackagePath();
            bool isOSMExists = !string.IsNullOrEmpty(packagePath);

            return isOSMExists;
        }

        /// <summary>
        /// Idempotent setup of the default workspace and basemap. Without force it stops as soon as
        /// the default layer group exists; with force it re-runs the creation steps. In both cases
        /// the layer group is created only if it is missing.
        /// </summary>
        public async Task SetupGeoServer(bool force = false)
        {
            var context = await _factory.CreateAsync();
            try
            {
                var contract = null as GeoPortalFormContract;
                var setting = null as OGCServerSetting;

                // A failure to read either settings source is swallowed. Both values stay null, so
                // the method then returns quietly at the server URL check instead of throwing.
                try
                {
                    contract = await _geoSettingService.GetAsync();

                    setting = await _siteSettingsProvider.GetValueAsync(c => c.GeoPortalSettings);
                }
                catch
                {

                }

                bool isContractExists = contract != null && !string.IsNullOrWhiteSpace(contract.ServerUrl);

                string? serverUrl = null;
                string? username = null;
                string? password = null;

                if (isContractExists)
                {
                    serverUrl = contract.ServerUrl;
                    username = contract.UserName;
                    // The password comes from the site settings object, while the URL and user
                    // name come from the contract; both reads must have succeeded for a non-empty
                    // password.
                    password = DecryptPassword(setting);
                }

                if (string.IsNullOrWhiteSpace(serverUrl))
                    return;

                // The manual initialisation must come before CheckConnection, which builds its own
                // context through the factory rather than using the one created at the start of
                // this method.
                await _geoServerService.InitializeManual(serverUrl, username, password);
                bool isConnected = await CheckConnection();
                if (!isConnected)
                    throw new Exception("Connection to the server failed");

                if (!force)
                {
                    if (await _geoServerService.IsLayerGroupExists(DefaultWorkspace, DefaultBasemap))
                    {
                        await PersistSettingsIfMissing(
                            isContractExists,
                            serverUrl,
                            username,
                            password,
                            DefaultWorkspace,
                            DefaultBasemap);

                        return;
                    }
                }

                // Two package paths are needed. The local one proves the file exists on this
                // machine. The GeoServer one is how GeoServer itself addresses the file, which is
                // a file URI when a container data path is configured.
                string? packagePath = GetOSMPackagePath();
                if (string.IsNullOrEmpty(packagePath))
                    throw new Exception("osm geopackage is missing");

                string? geoserverPackagePath = GetGeoServerOSMPackagePath();
                if (string.IsNullOrEmpty(geoserverPackagePath))
                    throw new Exception("GeoServer geopackage path is missing");

                string? basemapStylesPath = GetDefaultBasemapStylesPath();
                if (string.IsNullOrEmpty(basemapStylesPath))
                    throw new Exception("style files are  missing");

                await _workspaceService.CreateWorkspace(DefaultWorkspace);
                await _geoServerService.CreateGeoPackageDataStore(DefaultWorkspace, DatastoreNamePackage, geoserverPackagePath);
                // The styles are uploaded from the default folder with no basemap name, and then
                // all style names in the workspace are handed to SetLayerStyle for each layer, so
                // styles from other basemaps in the same workspace are included in that list.
                await _styleService.UploadStylesFromFolder(DefaultWorkspace, basemapStylesPath, null, context);

                var styles = await _styleService.GetStyles(DefaultWorkspace);
                var stylesNames = styles?.Select(x => x.Name).ToList();

                // Layers are created only when the data store exposes no feature types at all. If
                // some already exist, the existing list is used as-is for the layer group, and the
                // missing tables are not added.
                var features = await _geoServerService.GetDataStoreFeatureTypes(DefaultWorkspace, DatastoreNamePackage);
                if (features.Count == 0)
                {
                    var tables = await GetAllTablesAndViews();
                    foreach (var table in tables)
                    {
                        // Each table is published under its own name as layer name and title, so
                        // the layer names match the keys of LayerOrderMap.
                        await _layerService.CreateLayer(DefaultWorkspace, DatastoreNamePackage, table, table, table, context);
                        await _styleService.SetLayerStyle(DefaultWorkspace, table, stylesNames, context);
                        features.Add(table);
                    }
                }

                bool isBasemapExists = await _geoServerService.IsLayerGroupExists(DefaultWorkspace, DefaultBasemap);
                if (!isBasemapExists)
                {
                    // SortLayers puts the known names in LayerOrderMap rank, from boundary (0) to
                    // below_sub_dist (18); any other feature type goes to the end.
                    var orderedFeatures = SortLayers(features);
                    await _geoServerService.CreateLayerGroup(DefaultWorkspace, DefaultBasemap, orderedFeatures);
                }

                await PersistSettingsIfMissing(
                    isContractExists,
                    serverUrl,
                    username,
                    password,
                    DefaultWorkspace,
                    DefaultBasemap);
            }
            catch (Exception ex)
            {
                // Wraps the failure in a plain Exception with the same message; the original
                // exception is kept as InnerException.
                throw new Exception(ex.Message, ex);
            }
        }

        /// <summary>
        /// Builds one styled basemap. It uploads the styles from dataPath tagged with basemapName,
        /// publishes every table again as "basemapName_table" from the shared data store, and
        /// creates a layer group named basemapName. The group is not deleted first, so callers must
        /// ensure it does not exist.
        /// </summary>
        private async Task CreateBasemap(
            string workspace,
            string datastoreNamePackage,
            string basemapName,
            string dataPath)
        {
            var features = new List<string>();
            await _styleService.UploadStylesFromFolder(workspace, dataPath, basemapName, null);

            var styles = await _styleService.GetStyles(workspace);
            // Only styles whose names start with the basemap name, ignoring case, are offered to
            // the layers. For "carto" this keeps, for example, a style called "carto_roads" and
            // drops the default ones.
            var stylesNames = styles
                .Select(x => x.Name)
                .Where(s => s.StartsWith(basemapName, StringComparison.OrdinalIgnoreCase))
                .ToList();

            var tables = await GetAllTablesAndViews();
            foreach (var table in tables)
            {
                // For example, "carto" and "roads" give "carto_roads", which LayerOrderMap_Carto
                // ranks 11.
                string layerName = $"{basemapName}_{table}";

                // An existing layer of the same name is removed first, so a rerun after a partial
                // failure recreates the layer rather than colliding with it.
                await _layerService.DeleteLayer(workspace, layerName);

                await _layerService.CreateLayer(workspace, datastoreNamePackage, table, layerName, layerName);
                await _styleService.SetLayerStyle(workspace, layerName, stylesNames);

                features.Add(layerName);
            }

            var orderedFeatures = SortLayersByBasemap(basemapName, features);
            await _geoServerService.CreateLayerGroup(workspace, basemapName, orderedFeatures);
        }

        /// <summary>
        /// Adds every basemap in AvailableBasemaps to the configured workspace, or to the default
        /// workspace when none is set. Unlike SetupGeoServer, a failure to read settings or a
        /// missing configuration raises an error here.
        /// </summary>
        public async Task SetupAllBasemaps()
        {
            try
            {
                var contract = await _geoSettingService.GetAsync();
                var setting = await _siteSettingsProvider.GetValueAsync(c => c.GeoPortalSettings);

                bool isContractExists = contract != null && !string.IsNullOrWhiteSpace(contract.ServerUrl);

                if (!isContractExists)
                    throw new Exception("No GeoServer configuration data was found.");

                string serverUrl = contract.ServerUrl;
                string username = contract.UserName;
                string password = DecryptPassword(setting);
                string workspace = !string.IsNullOrWhiteSpace(contract.DefaultWorkspace)
                    ? contract.DefaultWorkspace
                    : DefaultWorkspace;

                await _geoServerService.InitializeManual(serverUrl, username, password);

                bool isConnected = await CheckConnection();

                if (!isConnected)
                    throw new Exception("Cannot connect to GeoServer for basemap setup.");

                // The basemap folders are looked up under the styles root, not under the default
                // style folder. GetStylesRootPath returns null unless the styles subfolder exists
                // or the data folder holds .css files.
                var basemapStylesPath = GetStylesRootPath();
                if (string.IsNullOrEmpty(basemapStylesPath))
                    throw new Exception("Styles folder does not exist");

                // Basemaps are handled in the fixed order carto, positron, darkmatter, google.
                // When a basemap's layer group already exists, it is skipped and the next name
                // is handled.
                foreach (var basemapName in AvailableBasemaps)
                {
                    try
                    {
                        bool isBasemapExists = await _geoServerService.IsLayerGroupExists(workspace, basemapName);
                        if (isBasemapExists)
                            continue;

                        string dataPath = Path.Combine(basemapStylesPath, basemapName);
                        // A basemap without its own style folder is skipped silently, so adding a
                        // folder named after an entry in AvailableBasemaps is enough to enable it.
                        if (!Directory.Exists(dataPath))
                            continue;

                        await CreateBasemap(workspace, DatastoreNamePackage, basemapName, dataPath);
                    }
                    catch (Exception ex)
                    {
                        // The first failing basemap ends the loop; basemaps earlier in the order
                        // stay created, and later ones are not tried.
                        throw new Exception($"Failed to create basemap '{basemapName}': {ex.Message}", ex);
                    }
                }
            }
            catch (Exception ex)
            {
                // Only the message is kept here, so callers see a plain Exception without the
                // inner exception or the original exception type.
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Saves the connection data as new GeoPortal settings unless hasPersisted says they
        /// already exist. PasswordChanged is set so the given password is the one stored. A failure
        /// to save is ignored, so setup still counts as successful.
        /// </summary>
        private async Task PersistSettingsIfMissing(bool hasPersisted, string serverUrl, string userName, string password, string defaultWorkspace, string defaultBasemap)
        {
            if (hasPersisted)
                return;

            var ogcInputContract = new GeoPortalInputContract
            {
                ServerUrl = serverUrl,
                UserName = userName,
                Password = password,
                PasswordChanged = true,
                DefaultWorkspace = defaultWorkspace,
                DefaultBasemap = defaultBasemap,
                ServerType = "2"
            };

            try
            {
                await _geoSettingService.Upsert(ogcInputContract);
            }
            catch
            {
                
            }
        }

        /// <summary>
        /// Returns an empty string for missing settings or an empty password. The stored value is
        /// returned as-is when no salt is set, and also when decryption throws, so an unencrypted
        /// password stored with a salt still works.
        /// </summary>
        private static string DecryptPassword(OGCServerSetting? setting)
        {
            if (setting == null || string.IsNullOrEmpty(setting.Password))
                return string.Empty;

            if (string.IsNullOrEmpty(setting.PasswordSalt))
                return setting.Password;

            try
            {
                return RijndaelManagedEncryption.DecryptRijndael(setting.Password, setting.PasswordSalt);
            }
            catch
            {
                return setting.Password;
            }
        }

        /// <summary>
        /// The fixed list of 19 GeoPackage table names that get published. Every name has an entry
        /// in LayerOrderMap and, with each basemap prefix, in that basemap's map.
        /// </summary>
        private async Task<List<string>> GetAllTablesAndViews()
        {
            var tables = new List<string>();
            
            tables.Add("amenity");
            tables.Add("below_sub_dist");
            tables.Add("boundary");
            tables.Add("buildings");
            tables.Add("districts");
            tables.Add("forestpark");
            tables.Add("lakes");
            tables.Add("minor_roads");
            tables.Add("motorway");
            tables.Add("pedestrian");
            tables.Add("rails");
            tables.Add("roads");
            tables.Add("settlements");
            tables.Add("states");
            tables.Add("subdistricts");
            tables.Add("trunk_main");
            tables.Add("trunk_primary");
            tables.Add("water");
            tables.Add("waterway");

            return tables;
        }

        private List<string> SortLayers(List<string> inputLayers)
        {
            // OrderBy is a stable sort, so names missing from the map all rank int.MaxValue and
            // keep their input order at the end.
            return inputLayers
                .OrderBy(l => LayerOrderMap.ContainsKey(l) ? LayerOrderMap[l] : int.MaxValue)
                .ToList();
        }

        private List<string> SortLayersByBasemap(string basemapName, List<string> inputLayers)
        {
            // The basemap name is matched ignoring case. An unknown name returns the input list
            // unchanged, so that group keeps the table order of GetAllTablesAndViews.
            Dictionary<string, int>? map = basemapName.ToLowerInvariant() switch
            {
                "carto" => LayerOrderMap_Carto,
                "positron" => LayerOrderMap_Positron,
                "darkmatter" => LayerOrderMap_DarkMatter,
                "google" => LayerOrderMap_Google,
                _ => null
            };

            if (map == null)
                return inputLayers;

            return inputLayers
                .OrderBy(l => map.ContainsKey(l) ? map[l] : int.MaxValue)
                .ToList();
        }

        /// <summary>
        /// Prefers DataPath/styles when that folder exists. Otherwise it accepts DataPath itself
        /// when it holds .css files directly inside it, and in any other case returns null,
        /// including when the key is unset.
        /// </summary>
        private string? GetStylesRootPath()
        {
            string? dataPath = _configuration.GetValue<string>(GeoPortalDataPath);

            if (!string.IsNullOrWhiteSpace(dataPath))
            {
                string nestedStylesPath = Path.Combine(dataPath, "styles");
                if (Directory.Exists(nestedStylesPath))
                    return nestedStylesPath;

                if (Directory.Exists(dataPath) &&
                    Directory.GetFiles(dataPath, "*.css").Length > 0)
                    return dataPath;
            }
            
            return null;
        }

        /// <summary>
        /// Unlike GetGeoServerOSMPackagePath, this checks that the file really exists on the local
        /// disk.
        /// </summary>
        private string? GetOSMPackagePath()
        {
            string? dataPath = _configuration.GetValue<string>(GeoPortalDataPath);
            if (string.IsNullOrEmpty(dataPath))
                return null;

            string packagePath = Path.Combine(dataPath, PackageFileName);
            if (File.Exists(packagePath))
                return packagePath;

            return null;
        }

        private string? GetGeoServerOSMPackagePath()
        {
            string? containerPath = _configuration.GetValue<string>("GeoPORTAL:ContainerDataPath");
            if (!string.IsNullOrWhiteSpace(containerPath))
            {
                // A forward slash is used instead of Path.Combine so the path keeps the
                // container's separator even when this code runs on Windows.
                string geoServerPath = containerPath.TrimEnd('/', '\\') + "/" + PackageFileName;
                return ToGeoServerFileUri(geoServerPath);
            }

            string? dataPath = _configuration.GetValue<string>(GeoPortalDataPath);
            if (string.IsNullOrWhiteSpace(dataPath))
                return null;

            return Path.Combine(dataPath, PackageFileName);
        }

        private static string? ToGeoServerFileUri(string path)
        {
            if (string.IsNullOrWhiteSpace(path))
                return path;

            if (path.StartsWith("file:", StringComparison.OrdinalIgnoreCase))
                return path;

            if (path.StartsWith("/"))
                return "file://" + path;

            // Windows path → file URI
            return new Uri(path).AbsoluteUri;
        }

        private string? GetDefaultBasemapStylesPath()
        {
            string? stylesRootPath = GetStylesRootPath();

            if (string.IsNullOrEmpty(stylesRootPath))
                return null;

            string defaultStylesPath = Path.Combine(stylesRootPath, "default");
            if (Directory.Exists(defaultStylesPath))
                return defaultStylesPath;

            if (Directory.GetFiles(stylesRootPath, "*.css").Length > 0)
                return stylesRootPath;

            return null;
        }
    }
}
