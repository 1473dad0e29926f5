/*
 * Resolves and prepares the on-disk folder layout for each site. Each site gets a base folder
 * holding maps and map layers, each with a processed subfolder, plus per-site temp folders for
 * uploads. Options come from the OfflineMapsServer configuration section once, in the constructor.
 * Each call to GetPathsForSite builds an OfflineMapsServerSitePathsDto, creates its directories
 * and writes the blank and whiteboard prepared maps from embedded resources if they are absent.
 * The first result for a site code is cached, and every public path getter goes through that
 * cache. Upload chunks are named by appending a part suffix and a number to the file name, and are
 * listed back in numeric order.
 */
using MiviZo.OfflineMapsServer.Configuration;
using MiviZo.OfflineMapsServer.Dto;
using MiviZo.OfflineMapsServer.Exceptions;
using MiviZo.OfflineMapsServer.Interfaces.Services;
using MiviZo.SettingsProcessor.Dto;
using Microsoft.Extensions.Configuration;
using System.Collections.Concurrent;
using System.Reflection;

namespace MiviZo.OfflineMapsServer.Services
{

    public class OfflineMapsServerPathsService : IOfflineMapsServerPathsService
    {
        /// <summary>
        /// Cache keyed by site code. This class never removes entries, so a site's paths stay as
        /// first computed for the life of the service.
        /// </summary>
        private readonly ConcurrentDictionary<string, OfflineMapsServerSitePathsDto> pathsCollectionPerSite;

        private const string uploadPartFileSuffix = "_Part";
        /// <summary>
        /// Replaces the part base name while the part number is parsed. The colon, asterisk and
        /// question mark cannot occur in Windows file names, so on Windows the sequence only
        /// appears where it was inserted.
        /// </summary>
        private const string partFileNumberSplitSeparator = ":*?";

        private const string processingResultFileName = "ProcessingResult.json";
        private const string PreparedMapsSubDirectory = "PreparedMaps";
        private const string BlankMapEmbeddedResourcePath = "MiviZo.OfflineMapsServer.PreparedMaps.BlankMap.vtpk";
        private const string WhiteboardEmbeddedResourcePath = "MiviZo.OfflineMapsServer.PreparedMaps.Whiteboard.tpk";

        public static string BlankMapFileName { get; } = "BlankMap.vtpk";
        public static string WhiteboardFileName { get; } = "Whiteboard.tpk";

        private OfflineMapsServerOptions OfflineMapsServerOptions { get; }
        private static string OfflineMapsServerPathSettingsKey = "OfflineMapsServer";

        public OfflineMapsServerPathsService(IConfiguration configuration)
        {
            pathsCollectionPerSite = new ConcurrentDictionary<string, OfflineMapsServerSitePathsDto>();

            // Binding fills the properties that the section supplies. Properties the section lacks
            // keep whatever value a new OfflineMapsServerOptions starts with.
            OfflineMapsServerOptions = new OfflineMapsServerOptions();
            configuration.GetSection("OfflineMapsServer").Bind(OfflineMapsServerOptions);

            var offlineMapsServerConfigSection = configuration.GetSection(OfflineMapsServerPathSettingsKey);
            // Reads the same section again as OfflineMapsServerDto. Get returns null when the
            // section has no values, and then the bound BasePath and BaseTempPath are left as they
            // are.
            var offlineMapsServerDto = offlineMapsServerConfigSection.Get<OfflineMapsServerDto>();
            if(offlineMapsServerDto != null)
            {
                // When the DTO exists, both values are copied over unconditionally, even if they
                // are null or empty.
                OfflineMapsServerOptions.BasePath = offlineMapsServerDto.BasePath;
                OfflineMapsServerOptions.BaseTempPath = offlineMapsServerDto.BaseTempPath;
            }
        }

        #region General

        public string GetOfflineMapsServerBasePath()
        {
            return OfflineMapsServerOptions.BasePath;
        }

        public OfflineMapsServerSitePathsDto GetPathsForSite(string siteCode)
        {
            // The value argument is evaluated before GetOrAdd runs. Directory creation and the
            // prepared-file checks therefore happen on every call, while only the first stored
            // instance for a site is ever returned.
            return pathsCollectionPerSite.GetOrAdd(siteCode, CreateOfflineMapsServerPathsForSite(siteCode));
        }

        private void CreateMapsPathsForSite(OfflineMapsServerSitePathsDto paths, string sitePath, string siteCode)
        {
            // Example: BasePath D:\Maps, site A1, MapsSubDirectory Maps and processed subfolder
            // Processed give D:\Maps\A1\Maps and D:\Maps\A1\Maps\Processed. Creating the processed
            // folder also creates its parents.
            paths.MapsBasePath = Path.Combine(sitePath, OfflineMapsServerOptions.MapsSubDirectory);
            paths.MapsProcessedPath = Path.Combine(paths.MapsBasePath, OfflineMapsServerOptions.MapsProcessedSubDirectory);
            Directory.CreateDirectory(paths.MapsProcessedPath);

            // Temp folders sit under the base temp path rather than the site folder, e.g.
            // <temp>\A1\Maps, so uploads in progress never land in the published maps folder.
            paths.MapsTempPath = Path.Combine(GetBaseTempPath(), siteCode, OfflineMapsServerOptions.MapsSubDirectory);
            Directory.CreateDirectory(paths.MapsTempPath);
        }

        private void CreateLayersPathsForSite(OfflineMapsServerSitePathsDto paths, string sitePath, string siteCode)
        {
            paths.MapLayersBasePath = Path.Combine(sitePath, OfflineMapsServerOptions.MapLayersSubDirectory);
            paths.MapLayersProcessedPath = Path.Combine(paths.MapLayersBasePath, OfflineMapsServerOptions.MapLayersProcessedSubDirectory);
            Directory.CreateDirectory(paths.MapLayersProcessedPath);

            // Same layout as for maps, using the map layer subfolder names from options.
            paths.MapLayersTempPath = Path.Combine(GetBaseTempPath(), siteCode, OfflineMapsServerOptions.MapLayersSubDirectory);
            Directory.CreateDirectory(paths.MapLayersTempPath);
        }

        private OfflineMapsServerSitePathsDto CreateOfflineMapsServerPathsForSite(string siteCode)
        {
            var paths = new OfflineMapsServerSitePathsDto();
            var sitePath = Path.Combine(OfflineMapsServerOptions.BasePath, siteCode);

            CreateMapsPathsForSite(paths, sitePath, siteCode);
            CreateLayersPathsForSite(paths, sitePath, siteCode);

            // Both prepared maps are placed in the maps base folder beside uploaded maps, not in
            // the processed subfolder.
            CreateBlankMapFileIfNotExists(paths.MapsBasePath, siteCode); // prepare dummy BlankMap.vtpk for map downloading
            CreateWhiteboardFileIfNotExists(paths.MapsBasePath, siteCode); // prepare dummy Whiteboard.tpk for map downloading

            return paths;
        }

        private string GetBaseTempPath()
        {
            // A null or empty BaseTempPath falls back to the system temp folder.
            return string.IsNullOrEmpty(OfflineMapsServerOptions.BaseTempPath)
                   ? Path.GetTempPath()
                   : OfflineMapsServerOptions.BaseTempPath;
        }

        private string GetPartFilePath(string fileNameWithExtension, int partNo, string tempPath)
        {
            // Example: part 3 of map.vtpk is named map.vtpk_Part3. The number is not zero-padded,
            // which is why listing sorts numerically.
            var fileName = fileNameWithExtension + uploadPartFileSuffix + partNo.ToString();
            return Path.Combine(tempPath, fileName);
        }

        private IList<string> GetPartFilesPaths(string fileNameWithExtension, string tempPath)
        {
            var partFileBaseName = fileNameWithExtension + uploadPartFileSuffix;
            // Matching is case-insensitive. The part number is parsed from the lowercased path:
            // /tmp/a1/maps/map.vtpk_part10 becomes /tmp/a1/maps/:*?10, splits into "/tmp/a1/maps/"
            // and "10", and yields 10. Part10 therefore sorts after Part9. A suffix that is not a
            // number makes int.Parse throw.
            var filesPaths = Directory.GetFiles(tempPath)
                                      .Where(p => Path.GetFileName(p).StartsWith(partFileBaseName, StringComparison.OrdinalIgnoreCase))
                                      .OrderBy(p => int.Parse(p.ToLower()
                                                               .Replace(partFileBaseName.ToLower(), partFileNumberSplitSeparator)
                                                               .Split(partFileNumberSplitSeparator, StringSplitOptions.None)[1]))
                                      .ToArray();
            return filesPaths.ToList();
        }

        #endregion General

        #region Maps

        public string GetMapPartFilePath(string siteCode, string fileNameWithExtension, int partNo)
        {
            var paths = GetPathsForSite(siteCode);
            return GetPartFilePath(fileNameWithExtension, partNo, paths.MapsTempPath);
        }

        public IList<string> GetMapPartFilesPaths(string siteCode, string fileNameWithExtension)
        {
            var paths = GetPathsForSite(siteCode);
            return GetPartFilesPaths(fileNameWithExtension, paths.MapsTempPath);
        }

        /// <summary>
        /// Temporary File Path e.g. [$_OfflineMapsTempDirPath]\A1\Maps\ABS4500xSimple.[tpk|tmpk|vtpk]
        /// </summary>
        /// <param name="siteCode"></param>
        /// <param name="fileNameWithExtension"></param>
        /// <returns></returns>
        public string GetUploadedMapFileTemporaryPath(string siteCode, string fileNameWithExtension)
        {
            var paths = GetPathsForSite(siteCode);
            return Path.Combine(paths.MapsTempPath, fileNameWithExtension);
        }

        public string GetMapFilePath(string siteCode, string fileNameWithExtension)
        {
            var paths = GetPathsForSite(siteCode);
            // Final location of an accepted map, in the maps base folder next to the prepared
            // maps.
            return Path.Combine(paths.MapsBasePath, fileNameWithExtension);
        }

        public string GetMapProcessingResultFilePath(string siteCode, string fileNameWithExtension)
        {
            // Example: <processed>\map.vtpk\ProcessingResult.json. Each file's processed folder is
            // named after the full file name, extension included.
            return Path.Combine(GetMapProcessedDirectoryPath(siteCode, fileNameWithExtension), processingResultFileName);
        }

        public string GetMapProcessedDirectoryPath(string siteCode, string fileNameWithExtension)
        {
            var paths = GetPathsForSite(siteCode);
            return Path.Combine(paths.MapsProcessedPath, fileNameWithExtension);
        }

        /// <summary>
        /// Creates Blank Map File if not exists
        /// </summary>
        /// <param name="mapsBasePath"></param>
        /// <param name="siteCode"></param>
        /// <exception cref="OfflineMapsServerException"></exception>
        public void CreateBlankMapFileIfNotExists(string mapsBasePath, string siteCode)
        {
            CreatePreparedMapFileIfNotExists(mapsBasePath, siteCode, BlankMapFileName, BlankMapEmbeddedResourcePath);
        }

        /// <summary>
        /// Creates Whiteboard Map File if not exists
        /// </summary>
        /// <param name="mapsBasePath"></param>
        /// <param name="siteCode"></param>
        /// <exception cref="OfflineMapsServerException"></exception>
        public void CreateWhiteboardFileIfNotExists(string mapsBasePath, string siteCode)
        {
            CreatePreparedMapFileIfNotExists(mapsBasePath, siteCode, WhiteboardFileName, WhiteboardEmbeddedResourcePath);
        }

        private void CreatePreparedMapFileIfNotExists(string mapsBasePath, string siteCode, string mapFileName, string mapFileEmbeddedResourcePath)
        {
            // The target is the maps base folder passed in, not a path derived from siteCode.
            // siteCode is only used in the exception.
            var mapPath = Path.Combine(mapsBasePath, mapFileName);

            // An existing file is kept as it is, even if it differs from the embedded copy.
            if (File.Exists(mapPath))
            {
                return;
            }

            var executingAssembly = Assembly.GetExecutingAssembly();
            // The resource is looked up by its manifest name in this assembly. A null stream means
            // no such resource was embedded.
            using (var embeddedMapStream = executingAssembly.GetManifestResourceStream(mapFileEmbeddedResourcePath))
            {
                if (embeddedMapStream == null)
                {
                    throw new OfflineMapsServerException($"Embedded prepared map resource '{mapFileEmbeddedResourcePath}' not found in {executingAssembly.GetName().Name}.", siteCode);
                }

                // Creates the folder so the method also works when a caller passes a path that
                // site setup has not prepared.
                Directory.CreateDirectory(mapsBasePath);

                // FileMode.Create overwrites any file created after the existence check.
                // FileShare.None keeps other handles off the file until the copy finishes.
                using (var fileStream = new FileStream(mapPath, FileMode.Create, FileAccess.Write, FileShare.None))
                {
                    embeddedMapStream.CopyTo(fileStream);
                }
            }
        }

        #endregion Maps

        #region MapLayers

        public string GetMapLayerPartFilePath(string siteCode, string fileNameWithExtension, int partNo)
        {
            var paths = GetPathsForSite(siteCode);
            // Map layer part files share the naming scheme used for maps, but live in the map
            // layers temp folder.
            return GetPartFilePath(fileNameWithExtension, partNo, paths.MapLayersTempPath);
        }

        public IList<string> GetMapLayerPartFilesPaths(string siteCode, string fileNameWithExtension)
        {
            var paths = GetPathsForSite(siteCode);
            return GetPartFilesPaths(fileNameWithExtension, paths.MapLayersTempPath);
        }

        /// <summary>
        /// Temporary File Path e.g. [$_OfflineMapsTempDirPath]\A1\MapLayers\ABS4500xSimple.[tpk|tmpk|vtpk]
        /// </summary>
        /// <param name="siteCode"></param>
        /// <param name="fileNameWithExtension"></param>
        /// <returns></returns>
        public string GetUploadedMapLayerFileTemporaryPath(string siteCode, string fileNameWithExtension)
        {
            var paths = GetPathsForSite(siteCode);
            return Path.Combine(paths.MapLayersTempPath, fileNameWithExtension);
        }

        public string GetMapLayerFilePath(string siteCode, string fileNameWithExtension)
        {
            var paths = GetPathsForSite(siteCode);
            return Path.Combine(paths.MapLayersBasePath, fileNameWithExtension);
        }

        public string GetMapLayerProcessingResultFilePath(string siteCode, string fileNameWithExtension)
        {
            // Example: <layers processed>\layer.vtpk\ProcessingResult.json, mirroring the maps
            // layout.
            return Path.Combine(GetMapLayerProcessedDirectoryPath(siteCode, fileNameWithExtension), processingResultFileName);
        }

        public string GetMapLayerProcessedDirectoryPath(string siteCode, string fileNameWithExtension)
        {
            var paths = GetPathsForSite(siteCode);
            return Path.Combine(paths.MapLayersProcessedPath, fileNameWithExtension);
        }

        #endregion MapLayers
    }
}
