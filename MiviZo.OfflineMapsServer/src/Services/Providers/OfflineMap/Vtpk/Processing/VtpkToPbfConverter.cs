using MiviZo.OfflineMapsServer.Common;
using MiviZo.OfflineMapsServer.Exceptions;
using MiviZo.OfflineMapsServer.Interfaces.Services.Providers.OfflineMap.Vtpk;
using MiviZo.OfflineMapsServer.Services.Providers.OfflineMap.Processing.RootJson;
using MiviZo.OfflineMapsServer.Services.Providers.OfflineMap.Vtpk.RootJson;
using MiviZo.OfflineMapsServer.Services.Providers.OfflineMap.Vtpk.StylesRootJson;
using Common;
using Common.Logging;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace MiviZo.OfflineMapsServer.Services.Providers.OfflineMap.Vtpk.Processing
{
    /// <summary>
    /// Конвертер Vtpk в Pbf
    /// </summary>
    public class VtpkToPbfConverter : IVtpkToPbfConverter
    {
        private const string GZipTileCompression = "gzip";
        private const string LevelDirectoryNameSearchPattern = "L*";
        private const string VtpkMainDirectory = "p12";
        private const string PbfTileFormat = "pbf";
        private const string CompactV2StorageFormat = "compactV2";

        private const string ErrorUnknownTileFormat = $"Unknown tile format.";
        private const string ErrorUnknownStorageFormat = $"Unknown storage format.";
        private const string ErrorVtpkMainDirectoryNotFound = $"Vtpk main directory not found.";
        private const string ErrorCannotResolvePacketSize = $"Cannot resolve packetSize.";
        private const string ErrorCannotResolvePbfFilePattern = $"Cannot resolve pbf file pattern.";
        private const string ErrorTileDirectoryEmpty = $"Tile directory is empty.";

        /// <summary>
        /// Bundle names hold the row and column as hex. The row is 4 characters from index 1, the
        /// column 4 characters from index 6.
        /// </summary>
        private const int BundleFileNameColumnValueStartPosition = 6;
        private const int BundleFileNameColumnValueLength = 4;
        private const int BundleFileNameRowValueStartPosition = 1;
        private const int BundleFileNameRowValueLength = 4;

        /// <summary>
        /// Level directories are named with two decimal digits after the first character, so "L05"
        /// gives zoom 5.
        /// </summary>
        private const int DirectoryNameLevelValueStartPosition = 1;
        private const int DirectoryNameLevelValueLength = 2;

        /// <summary>
        /// Each tile's index entry is 8 bytes: a 5-byte offset followed by a 3-byte size. The
        /// entries start right after a 64-byte header.
        /// </summary>
        private const int VtpkHeaderSize = 64;
        private const int VtpkTileIndexSizeInfo = 8;

        private const int HexBase = 16;

        private readonly ILogger logger;
        private readonly IVtpkJsonReader vtpkJsonReader;
        /// <summary>
        /// This semaphore is shared by every call on this instance, so concurrent conversions take
        /// turns while merging their failed tiles.
        /// </summary>
        private readonly SemaphoreSlim failedTilesSemaphoreSlim;

        /// <summary>
        /// Конструктор.
        /// </summary>
        /// <param name="logger">Логгер.</param>
        /// <param name="vtpkJsonReader">Читалка VTPK-json.</param>
        public VtpkToPbfConverter(ILogger logger, IVtpkJsonReader vtpkJsonReader)
        {
            this.logger = logger;
            this.vtpkJsonReader = vtpkJsonReader;
            this.failedTilesSemaphoreSlim = new SemaphoreSlim(1, 1);
        }

        /// <summary>
        /// Выбрасывает <see cref="OfflineMapsServerException"/> по <see cref="tilesDirPath"/>
        /// </summary>
        /// <param name="tilesDirPath">Путь к папке тайлов.</param>
        /// <param name="errorMessage">Сообщение об ошибке.</param>
        /// <param name="siteCode">Код площадки.</param>
        /// <exception cref="OfflineMapsServerException">Исключение сервера.</exception>
        private void RaiseExceptionForTilesDirPath(string tilesDirPath, string errorMessage, string siteCode)
        {
            // No separator is inserted between the message and the path.
            var msg = errorMessage + tilesDirPath + ".";
            throw new OfflineMapsServerException(msg, siteCode);
        }

        /// <summary>
        /// Выбрасывает <see cref="OfflineMapsServerException"/> по <see cref="vtpkFilePath"/>
        /// </summary>
        /// <param name="vtpkFilePath">Путь к VTPK файлу.</param>
        /// <param name="errorMessage">Сообщение об ошибке.</param>
        /// <param name="siteCode">Код площадки.</param>
        /// <exception cref="OfflineMapsServerException">Исключение сервера.</exception>
        private void RaiseExceptionForVtpkFilePath(string vtpkFilePath, string errorMessage, string siteCode)
        {
            var msg = errorMessage + "vtpkFilePath:" + vtpkFilePath + ".";
            throw new OfflineMapsServerException(msg, siteCode);
        }

        /// <summary>
        /// Валидирует root json.
        /// </summary>
        /// <param name="vtpkFilePath">Путь к VTPK.</param>
        /// <param name="vtpkRootJson">Вычитанный rool file.</param>
        /// <param name="siteCode">Код площадки.</param>
        private void ValidateVtpkRootJson(string vtpkFilePath, VtpkRootJson vtpkRootJson, string siteCode)
        {
            // The format must be exactly "pbf" and the storage exactly "compactV2". Any other
            // value throws before any files are touched.
            if (string.IsNullOrEmpty(vtpkRootJson.TileInfo?.Format) ||
                vtpkRootJson.TileInfo.Format != VtpkToPbfConverter.PbfTileFormat)
            {
                this.RaiseExceptionForVtpkFilePath(vtpkFilePath, VtpkToPbfConverter.ErrorUnknownTileFormat, siteCode);
            }
            else if (string.IsNullOrEmpty(vtpkRootJson.ResourceInfo?.CacheInfo?.StorageInfo?.StorageFormat) ||
                vtpkRootJson.ResourceInfo.CacheInfo.StorageInfo.StorageFormat != VtpkToPbfConverter.CompactV2StorageFormat)
            {
                this.RaiseExceptionForVtpkFilePath(vtpkFilePath, VtpkToPbfConverter.ErrorUnknownStorageFormat, siteCode);
            }
        }

        /// <summary>
        /// Получает инфо о бандле в .vtpk-пакете.
        /// </summary>
        /// <param name="level">Уровень зума.</param>
        /// <param name="bundleFilePath">Путь к бандлу в бандл-файле.</param>
        /// <returns><see cref="VtpkBundleFileInfo"/>Полные инфо о бандле.</returns>
        private VtpkBundleFileInfo GetBundleFileInfo(int level, string bundleFilePath)
        {
            var result = new VtpkBundleFileInfo()
            {
                ZoomLevel = level,
                Path = bundleFilePath
            };

            var lfileNameWithoutExt = Path.GetFileNameWithoutExtension(result.Path);

            var rowStr = lfileNameWithoutExt.Substring(VtpkToPbfConverter.BundleFileNameRowValueStartPosition, VtpkToPbfConverter.BundleFileNameRowValueLength);
            // Hex parsing: a name such as "R0080C0100" gives row 0x0080 = 128 and column 0x0100 =
            // 256. A name shorter than 10 characters throws ArgumentOutOfRangeException.
            result.StartRow = Convert.ToInt64(rowStr, VtpkToPbfConverter.HexBase);

            var colStr = lfileNameWithoutExt.Substring(VtpkToPbfConverter.BundleFileNameColumnValueStartPosition, VtpkToPbfConverter.BundleFileNameColumnValueLength);
            result.StartColumn = Convert.ToInt64(colStr, VtpkToPbfConverter.HexBase);

            return result;
        }

        /// <summary>
        /// Получает уровень зума по пути к директории.
        /// </summary>
        /// <param name="levelDir">Путь к папке, содержащей уровень зума.</param>
        /// <returns>Зум.</returns>
        private int GetLevel(string levelDir)
        {
            var str = Path.GetFileName(levelDir).Substring(VtpkToPbfConverter.DirectoryNameLevelValueStartPosition, VtpkToPbfConverter.DirectoryNameLevelValueLength);
            // Parsed as decimal, not hex, unlike the bundle names.
            return Convert.ToInt32(str);
        }

        /// <summary>
        /// Получает путь к папке тайлов в VTPK.
        /// </summary>
        /// <param name="vtpkDir">Путь к VTPK.</param>
        /// <param name="siteCode">Код площадки.</param>
        /// <returns>Путь к папке тайлов.</returns>
        private string GetTilesDirPath(string vtpkDir, string siteCode)
        {
            var result = Path.Combine(vtpkDir, VtpkMainDirectory, "tile");

            if (!Directory.Exists(result))
            {
                this.RaiseExceptionForTilesDirPath(result, VtpkToPbfConverter.ErrorVtpkMainDirectoryNotFound, siteCode);
            }

            return result;
        }

        /// <summary>
        /// Возвращает пути к папкам-уровням зума.
        /// </summary>
        /// <param name="tilesDirPath">Путь к папке тайлов.</param>
        /// <param name="siteCode">Код площадки.</param>
        /// <exception cref="OfflineMapsServerException">Исключение сервера.</exception>
        private List<string> GetLevelDirectioriesPaths(string tilesDirPath, string siteCode)
        {
            // A directory that holds no L* subdirectories throws here rather than producing an
            // empty conversion.
            var result = Directory.GetDirectories(tilesDirPath, LevelDirectoryNameSearchPattern).ToList();

            if (result == null || !result.Any())
            {
                this.RaiseExceptionForTilesDirPath(tilesDirPath, ErrorTileDirectoryEmpty, siteCode);
            }

            return result!;
        }

        /// <summary>
        /// Получает все .bundle из VTPK.
        /// </summary>
        /// <param name="vtpkDir">Путь к VTPK.</param>
        /// <param name="siteCode">Код площадки.</param>
        /// <returns>Список всех .bundle из VTPK.</returns>
        /// <exception cref="OfflineMapsServerException">Исключение сервера.</exception>
        private List<VtpkBundleFileInfo> GetBundleFilesInfos(string vtpkDir, string siteCode)
        {
            var tilesDirPath = this.GetTilesDirPath(vtpkDir, siteCode);
            var level0DirectioriesPaths = this.GetLevelDirectioriesPaths(tilesDirPath, siteCode);
            var result = new List<VtpkBundleFileInfo>();

            foreach (var level0DirectiorieName in level0DirectioriesPaths)
            {
                var level = GetLevel(level0DirectiorieName);

                // Sorting makes the bundle processing order deterministic within each level.
                var bundleFilesPaths = Directory.GetFiles(level0DirectiorieName, "*.bundle")
                    .OrderBy(b => b).ToList();

                foreach (var bundleFile in bundleFilesPaths)
                {
                    var bundle = this.GetBundleFileInfo(level, bundleFile);

                    result.Add(bundle);
                }
            }

            return result;
        }

        /// <summary>
        /// Вычитывает смещение Tile-а в .bundle-е, относительно его начала.
        /// </summary>
        /// <param name="bundleReader">Читалка из бандла.</param>
        private long GetTileOffset(BinaryReader bundleReader)
        {
            // The 5 little-endian bytes are padded with 3 zeros to build an Int64. This assumes a
            // little-endian host, because BitConverter follows host byte order. At the end of the
            // stream fewer bytes come back, and ToInt64 then throws.
            var lbytes = bundleReader.ReadBytes(5).ToList();

            lbytes.AddRange(new List<byte>()
            {
                0, 0, 0
            });

            var actualBytes = lbytes.ToArray();

            return BitConverter.ToInt64(actualBytes, 0);
        }

        /// <summary>
        /// Вычитывает размер Tile-а в .bundle-е.
        /// </summary>
        /// <param name="bundleReader">Читалка из бандла.</param>
        private int GetTileSize(BinaryReader bundleReader)
        {
            // The 3 bytes are padded to 4 for ToInt32. For example, bytes 10 02 00 give 0x0210 =
            // 528.
            var lbytes = bundleReader.ReadBytes(3).ToList();
            lbytes.Add(0);
            var actualBytes = lbytes.ToArray();

            return BitConverter.ToInt32(actualBytes, 0);
        }

        /// <summary>
        /// Заполняет параметры чтения Tile-а из .bundle-а.
        /// </summary>
        /// <param name="tileInfo">Инфо о Tile.</param>
        /// <param name="packetSize">Ширина/высота бандла.</param>
        /// <param name="bundleRow">Строка бандла.</param>
        /// <param name="bundleColumn">Столбик бандла.</param>
        /// <param name="bundleReader">Читалка из бандла.</param>
        private void FillTileReadParameters(VtpkTileInfo tileInfo, int packetSize, long bundleRow, long bundleColumn,
            BinaryReader bundleReader)
        {
            var tileRowOffsetInBundle = tileInfo.Row - bundleRow;
            var tileColumnOffsetInBundle = tileInfo.Column - bundleColumn;

            // Index entries are laid out row-major. With packetSize 128, a tile at row offset 2
            // and column offset 3 is read at 64 + 8 × (256 + 3) = 2136. The long cast keeps the
            // product from overflowing int.
            var positionOfInteresingSector = VtpkToPbfConverter.VtpkHeaderSize + (long)VtpkToPbfConverter.VtpkTileIndexSizeInfo *
                (packetSize * tileRowOffsetInBundle + tileColumnOffsetInBundle);

            bundleReader.BaseStream.Seek(positionOfInteresingSector, SeekOrigin.Begin);

            tileInfo.TileOffset = GetTileOffset(bundleReader);

            tileInfo.TileSize = GetTileSize(bundleReader);
        }

        /// <summary>
        /// Записывает массив байт Tile в файловую систему в .pbf.
        /// </summary>
        /// <param name="tileInfo">Информация о файла.</param>
        /// <param name="data">Данные Tile.</param>
        /// <param name="extractedVtpkDirectoryPath">Путь к VTPK.</param>
        /// <param name="pbfFilePatternParts">Части шаблона пути к каждому PBF файлу.</param>
        private async Task WriteTileBytesToPbfFileAsync(VtpkTileInfo tileInfo, byte[] data, string extractedVtpkDirectoryPath, List<string> pbfFilePatternParts)
        {
            var pbfFilePatternPartsPrepared = new List<string>();
            pbfFilePatternParts.ForEach(x =>
            {
                // The placeholders are plain text replacements: z is zoom, y is row and x is
                // column.
                pbfFilePatternPartsPrepared.Add(x
                    .Replace("{z}", tileInfo.ZoomLevel.ToString())
                    .Replace("{y}", tileInfo.Row.ToString())
                    .Replace("{x}", tileInfo.Column.ToString()));
            });

            // Exactly one part may contain ".pbf", otherwise Single throws. Every other part
            // becomes a directory level, kept in order.
            var pbfFilePatternPart = pbfFilePatternPartsPrepared.Where(x => x.Contains(".pbf")).Single();
            var pbfDirectoryPatternParts = pbfFilePatternPartsPrepared.Where(x => x != pbfFilePatternPart);

            var pbfDirectory = Path.Combine(extractedVtpkDirectoryPath, VtpkMainDirectory, Path.Combine(pbfDirectoryPatternParts.ToArray()));
            if (!Directory.Exists(pbfDirectory))
            {
                Directory.CreateDirectory(pbfDirectory);
            }

            var pbfFileParh = Path.Combine(pbfDirectory, pbfFilePatternPart);

            await File.WriteAllBytesAsync(pbfFileParh, data);
        }

        /// <summary>
        /// Распаковывает массив байт.
        /// </summary>
        /// <param name="tileInfo">Инфо о бандле.</param>
        /// <param name="failedTiles">Список всех не удачно преобразованных тайлов.</param>
        /// <param name="tileBytes">Прочитанные массив байт.</param>
        /// <returns>Массив байт тайла.</returns>
        private async Task<byte[]?> DecompressBundleAsync(VtpkTileInfo tileInfo, List<VtpkTileInfo> failedTiles, byte[] tileBytes)
        {
            // An empty result is treated as a failure in the same way as null.
            var decompressedTileBytes = await Gzip.DecompressAsync(tileBytes, this.logger);

            if (decompressedTileBytes == null || !decompressedTileBytes.Any())
            {
                failedTiles.Add(tileInfo);

                return null;
            }

            return decompressedTileBytes;
        }

        /// <summary>
        /// Читает массив байт.
        /// </summary>
        /// <param name="tileInfo">Инфо о бандле.</param>
        /// <param name="bundleReader">Читательский бандл.</param>
        /// <param name="doTileDecompression">Производить ли декомпрессию тайла.</param>
        /// <param name="failedTiles">Список всех не удачно преобразованных тайлов.</param>
        /// <returns>Массив байт тайла.</returns>
        private async Task<byte[]?> ReadBundleAsync(VtpkTileInfo tileInfo, BinaryReader bundleReader, bool doTileDecompression, List<VtpkTileInfo> failedTiles)
        {
            bundleReader.BaseStream.Seek(tileInfo.TileOffset, SeekOrigin.Begin);
            // ReadBytes returns fewer bytes at the end of the stream, and none when the size is 0.
            // Only the empty case counts as a failure.
            var tileBytes = bundleReader.ReadBytes(tileInfo.TileSize);

            if (tileBytes == null || !tileBytes.Any())
            {
                failedTiles.Add(tileInfo);

                return null;
            }

            if (doTileDecompression)
            {
                // When decompression fails, the result is null and the tile has already been added
                // to failedTiles.
                tileBytes = await this.DecompressBundleAsync(tileInfo, failedTiles, tileBytes);
            }

            return tileBytes;
        }

        /// <summary>
        /// Обрабатывает все инфо о тайлах в бандле.
        /// </summary>
        /// <param name="bundleFileInfo">Информация о бандле.</param>
        /// <param name="doTileDecompression">Распаковывать тайл или нет.</param>
        /// <param name="packetSize">Ширина/высота бандла.</param>
        /// <param name="tileInfos">Набор инфо тайлов.</param>
        /// <param name="extractedVtpkDirectoryPath">Путь к VTPK.</param>
        private async Task<List<VtpkTileInfo>> ProcessTilesInBundleFileAsync(VtpkBundleFileInfo bundleFileInfo, bool doTileDecompression, int packetSize,
            List<VtpkTileInfo> tileInfos, string extractedVtpkDirectoryPath, List<string> pbfFilePatternParts)
        {
            var failedTiles = new List<VtpkTileInfo>();

            // One reader is reused for all tiles in the bundle. Each tile costs two seeks: one
            // into the index, one to the data.
            using (var bundleReader = new BinaryReader(File.OpenRead(bundleFileInfo.Path)))
            {
                foreach (var tileInfo in tileInfos)
                {
                    this.FillTileReadParameters(tileInfo, packetSize, bundleFileInfo.StartRow,
                        bundleFileInfo.StartColumn, bundleReader);

                    var tileBytes = await this.ReadBundleAsync(tileInfo, bundleReader, doTileDecompression, failedTiles!);

                    if (tileBytes != null)
                    {
                        await WriteTileBytesToPbfFileAsync(tileInfo, tileBytes, extractedVtpkDirectoryPath, pbfFilePatternParts);
                    }
                }
            }

            return failedTiles;
        }

        /// <summary>
        /// Конвертирует файл .bundle в несколько файлов .pbf.
        /// </summary>
        /// <param name="bundleFileInfo">Информация о бандле.</param>
        /// <param name="doTileDecompression">Нужно ли делать декомпрессию GZIP для Tile-ов.</param>
        /// <param name="packetSize">Размер бандла по ширине/высоте.</param>
        /// <param name="tileInfos">Информация о Tile-ах, отсортированная в порядке их чтения.</param>
        /// <param name="extractedVtpkDirectoryPath">Путь к распакованному .vtpk.</param>
        /// <returns>Результат конвертации.</returns>
        private async Task<ConvertBundleFileToPbfResult> ConvertBundleFileToPbfAsync(VtpkBundleFileInfo bundleFileInfo, bool doTileDecompression,
                int packetSize, List<VtpkTileInfo> tileInfos, string extractedVtpkDirectoryPath, List<string> pbfFilePatternParts)
        {
            // Each bundle covers a packetSize × packetSize square of tiles on its own zoom level,
            // starting at its start row and column. Tiles are scanned for every bundle, so the
            // work is bundles × tiles.
            var bundleFileTileInfos = tileInfos.Where(tileInfo =>
                tileInfo.ZoomLevel == bundleFileInfo.ZoomLevel &&
                tileInfo.Column >= bundleFileInfo.StartColumn && tileInfo.Column < bundleFileInfo.StartColumn + packetSize &&
                tileInfo.Row >= bundleFileInfo.StartRow && tileInfo.Row < bundleFileInfo.StartRow + packetSize).ToList();

            return new ConvertBundleFileToPbfResult()
            {
                FailedTiles = await this.ProcessTilesInBundleFileAsync(bundleFileInfo, doTileDecompression, packetSize,
                    bundleFileTileInfos, extractedVtpkDirectoryPath, pbfFilePatternParts),
            };
        }

        /// <summary>
        /// Получает размер бандла.
        /// </summary>
        /// <param name="vtpkRootJson">VTPK root json.</param>
        /// <param name="vtpkFilePath">Путь к VTPK.</param>
        /// <param name="siteCode">Код площадки.</param>
        /// <returns>Размер бандла.</returns>
        private int GetPacketSize(VtpkRootJson vtpkRootJson, string vtpkFilePath, string siteCode)
        {
            var packetSize = vtpkRootJson.ResourceInfo?.CacheInfo?.StorageInfo?.PacketSize;

            if (packetSize == null)
            {
                this.RaiseExceptionForVtpkFilePath(vtpkFilePath, ErrorCannotResolvePacketSize, siteCode);
            }

            // RaiseExceptionForVtpkFilePath always throws, so Value is reached only when it is
            // non-null.
            return packetSize!.Value;
        }

        /// <summary>
        /// Получает части шаблона пути к PBF файлу.
        /// </summary>
        /// <param name="vtpkRootJson">VTPK root json.</param>
        /// <param name="vtpkFilePath">Путь к VTPK.</param>
        /// <param name="siteCode">Код площадки.</param>
        /// <returns>Части шаблона пути к PBF файлу.</returns>
        private List<string> GetPbfFilePatternParts(VtpkRootJson vtpkRootJson, string vtpkFilePath, string siteCode)
        {
            // A null Tiles yields null and throws below. An empty array throws
            // IndexOutOfRangeException instead.
            var firstItemInTiles = vtpkRootJson.Tiles?[0];

            if (string.IsNullOrEmpty(firstItemInTiles))
            {
                this.RaiseExceptionForVtpkFilePath(vtpkFilePath, ErrorCannotResolvePbfFilePattern, siteCode);
            }

            var result = firstItemInTiles!.Split("/").ToList();

            // The template must stay under the package directory. A rooted path or any ".."
            // segment is rejected.
            if (Path.IsPathRooted(string.Join("\\", result)) ||
                result.Any(part => Path.IsPathRooted(part) || part.Split('/', '\\').Contains("..")))
            {
                this.RaiseExceptionForVtpkFilePath(vtpkFilePath, ErrorCannotResolvePbfFilePattern, siteCode);
            }

            return result;
        }

        /// <summary>
        /// Конвертирует бандл-файлы в набор .pbf файлов.
        /// </summary>
        /// <param name="vtpkRootJson">Вычитанный JSON vtpk-пакета.</param>
        /// <param name="bundleFilesInfos">Инфо о бандлах.</param>
        /// <param name="tileInfos">Набор инфо тайлов.</param>
        /// <param name="vtpkFilePath">Путь к VTPK.</param>
        /// <param name="extractedVtpkDirectoryPath">Путь к распакованному .vtpk. </param>
        /// <param name="siteCode">Код площадки.</param>
        private async Task<List<VtpkTileInfo>> ConvertBundleFilesToPbfAsync(VtpkRootJson vtpkRootJson, List<VtpkBundleFileInfo> bundleFilesInfos, List<VtpkTileInfo> tileInfos,
            string vtpkFilePath, string extractedVtpkDirectoryPath, string siteCode)
        {
            // Any value other than exactly "gzip" writes the tile bytes as stored. This line
            // assumes ResourceInfo is non-null; validation only reaches it through a
            // null-conditional chain.
            var doTileDecompression = vtpkRootJson.ResourceInfo.TileCompression == GZipTileCompression;
            var packetSize = this.GetPacketSize(vtpkRootJson, vtpkFilePath, siteCode);
            var pbfFilePatternParts = this.GetPbfFilePatternParts(vtpkRootJson, vtpkFilePath, siteCode);

            var failedTiles = new List<VtpkTileInfo>();

            // Bundles are processed one after another. Failures are accumulated in bundle order.
            foreach (var bundleFileInfo in bundleFilesInfos)
            {
                var convertResult = await this.ConvertBundleFileToPbfAsync(bundleFileInfo, doTileDecompression,
                        packetSize, tileInfos, extractedVtpkDirectoryPath, pbfFilePatternParts);

                // Потокобезопасность на время добавления в коллекцию.
                try
                {
                    await this.failedTilesSemaphoreSlim.WaitAsync();

                    foreach (var failedTile in convertResult.FailedTiles)
                    {
                        failedTiles.Add(failedTile);
                    }
                }
                finally
                {
                    this.failedTilesSemaphoreSlim.Release();
                }
            }

            return failedTiles;
        }

        /// <summary>
        /// Высчитывает дочерние значения по номеру дочернего индекса.
        /// </summary>
        /// <param name="childIndex">Номер дочернего индекса.</param>
        /// <param name="parentColumn">Номер родительского столбца.</param>
        /// <param name="parentRow">Номер родительской строки.</param>
        /// <param name="childColumn">Номер дочернего столбца.</param>
        /// <param name="childRow">Номер дочерней строки.</param>
        private void GetChildParametersForTileInfo(int childIndex, long parentColumn, long parentRow, out long childColumn, out long childRow)
        {
            // The child index maps to quadrant offsets: 0 is (0,0), 1 is column + 1, 2 is row + 1,
            // 3 is both + 1. Any other value is treated like 0.
            switch (childIndex)
            {
                case 1:
                {
                    childColumn = parentColumn + 1;
                    childRow = parentRow;
                    break;
                }
                case 2:
                {
                    childColumn = parentColumn;
                    childRow = parentRow + 1;
                    break;
                }
                case 3:
                {
                    childColumn = parentColumn + 1;
                    childRow = parentRow + 1;
                    break;
                }
                default:
                {
                    childColumn = parentColumn;
                    childRow = parentRow;
                    break;
                }
            }
        }

        /// <summary>
        /// Достает инфо о тайлах из рекурсивной структуры.
        /// </summary>
        /// <param name="index">Вычитанный Index.</param>
        /// <param name="zoomLevel">Текущий зум.</param>
        /// <param name="parentRow">Номер строки родительского элемента.</param>
        /// <param name="parentCol">Номер столбца родительского элемента.</param>
        /// <returns>Набор инфо тайлов в порядке их вычитывания.</returns>
        private List<VtpkTileInfo> ResolveTileInfos(IEnumerable<object> index, int zoomLevel, long parentRow, long parentCol)
        {
            var tileInfos = new List<VtpkTileInfo>();

            // The root tile (0,0,0) is added once, before the first level of children.
            if (zoomLevel == 0)
            {
                var data = new VtpkTileInfo(zoomLevel, 0, 0);
                tileInfos.Add(data);
            }

            ++zoomLevel;

            // Every level must have at least 4 elements, otherwise indexing throws.
            var jsonArray = index.ToList<dynamic>();

            // Child coordinates double the parent's. For example, parent (row 3, col 5) gives
            // children at rows 6–7 and columns 10–11.
            var parentColumn = parentCol * 2;
            var parentRow2 = parentRow * 2;

            for (int i = 0; i < 4; i++)
            {
                this.GetChildParametersForTileInfo(i, parentColumn, parentRow2, out var childColumn, out long childRow);

                // A nested array means the tile exists and has descendants. The scalar 1 means the
                // tile exists with no children. Any other scalar means no tile.
                if ((jsonArray[i] is JArray) || ((jsonArray[i] is JValue) && ((JValue)jsonArray[i]).Value<int>() == 1))
                {
                    var data = new VtpkTileInfo(zoomLevel, childRow, childColumn);
                    tileInfos.Add(data);

                    if (jsonArray[i] is JArray)
                    {
                        // Recursion is depth-first, so the output order is parent followed by its
                        // subtree.
                        tileInfos.AddRange(this.ResolveTileInfos(jsonArray[i], zoomLevel, data.Row, data.Column));
                    }
                }
            }

            return tileInfos;
        }

        /// <summary>
        /// Обрабатывает не удай=чно обработанные тайлы.
        /// </summary>
        /// <param name="vtpkFilePath">Путь к VTPK.</param>
        /// <param name="failedTiles">Набор не удачно обработанных тайлов.</param>
        private void HandleFailedTiles(string vtpkFilePath, List<VtpkTileInfo> failedTiles)
        {
            // With no failures nothing is logged. Otherwise there is one error line per tile.
            if (failedTiles.Count <= 0)
            {
                return;
            }

            foreach (var failedTile in failedTiles)
            {
                var logMsg = $"Error during processing VTPK file {vtpkFilePath}. " +
                        $"TileColumn: {failedTile.Column}, " +
                        $"tileRow: {failedTile.Row}, " +
                        $"tileZoom: {failedTile.ZoomLevel}";

                this.logger.Error(logMsg);
            }
        }

        /// <summary>
        /// Получает относительный путь к базовой папке ресурсов.
        /// </summary>
        /// <param name="extractedVtpkDirectoryPath">Пью=уть к VTPK.</param>
        /// <returns>Путь к базовой папке ресурсов.</returns>
        private string GetBaseDirectoryRelativePath(string extractedVtpkDirectoryPath)
        {
            var baseDirectoryPath = Path.Combine(extractedVtpkDirectoryPath, VtpkMainDirectory);

            return OfflineMapsServerPathHelper.GetRelativePath(baseDirectoryPath, extractedVtpkDirectoryPath);
        }

        /// <summary>
        /// Конвертирует файл .bundle в несколько файлов .pbf.
        /// </summary>
        /// <param name="vtpkFilePath">Путь к .vtpk файлу.</param>
        /// <param name="extractedVtpkDirectoryPath">Путь к распакованному .vtpk.</param>
        /// <param name="siteCode">Код площадки.</param>
        /// <returns>Путь к базовой папке преобразованных ресурсов.</returns>
        /// <exception cref="OfflineMapsServerException">Ошибка сервера.</exception>
        public async Task<string> ConvertAsync(string vtpkFilePath, string extractedVtpkDirectoryPath, string siteCode)
        {
            var rootJsonPath = Path.Combine(extractedVtpkDirectoryPath, VtpkToPbfConverter.VtpkMainDirectory);
            // root.json is read from the p12 directory, while the tile map path is resolved from
            // the package root.
            var vtpkRootJson = await this.vtpkJsonReader.GetVtpkRootJsonAsync(rootJsonPath, siteCode);
            // A null root JSON throws NullReferenceException inside validation, not
            // OfflineMapsServerException.
            this.ValidateVtpkRootJson(vtpkFilePath, vtpkRootJson!, siteCode);

            var bundleFilesInfos = this.GetBundleFilesInfos(extractedVtpkDirectoryPath, siteCode);
            var tileMapJson = await this.vtpkJsonReader.GetVtpkTileMapRootJsonAsync(extractedVtpkDirectoryPath, siteCode);
            var zoomLevel = 0;

            // Traversal starts at zoom 0 with the root coordinates (0,0).
            var tileInfos = this.ResolveTileInfos(tileMapJson.Index, zoomLevel, 0, 0);

            var failedTiles = await this.ConvertBundleFilesToPbfAsync(vtpkRootJson!, bundleFilesInfos, tileInfos, vtpkFilePath,
                extractedVtpkDirectoryPath, siteCode);

            // Failed tiles are only logged. The conversion still returns normally.
            HandleFailedTiles(vtpkFilePath, failedTiles);

            return this.GetBaseDirectoryRelativePath(extractedVtpkDirectoryPath);
        }
    }
}
