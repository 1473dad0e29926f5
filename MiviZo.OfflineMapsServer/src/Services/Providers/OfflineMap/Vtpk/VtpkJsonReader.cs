using MiviZo.OfflineMapsServer.Exceptions;
using MiviZo.OfflineMapsServer.Interfaces.Services.Providers.OfflineMap.Vtpk;
using MiviZo.OfflineMapsServer.Services.Providers.OfflineMap.Vtpk.RootJson;
using MiviZo.OfflineMapsServer.Services.Providers.OfflineMap.Vtpk.StylesRootJson;
using Newtonsoft.Json;

namespace MiviZo.OfflineMapsServer.Services.Providers.OfflineMap.Vtpk
{
    /// <summary>
    /// Reads JSON files from an unpacked package. A missing file throws, but a file whose content
    /// deserializes to null comes back as null.
    /// </summary>
    public class VtpkJsonReader : IVtpkJsonReader
    {
        private const string RootJsonPathPart = "root.json";
        /// <summary>
        /// This path is relative to the package root, while root.json is looked up relative to
        /// whatever directory the caller passes in.
        /// </summary>
        private static readonly string TileMapJsonPathPart = Path.Combine("p12", "tilemap", "root.json");

        /// <summary>
        /// Вычитывает JSON
        /// </summary>
        /// <typeparam name="TDeserializedType">Тип json после десериализации.</typeparam>
        /// <param name="extracktedVtpkDirectoryPath">Путь к распакованному vtpk.</param>
        /// <param name="jsonPathPart">Путь до JSON файла в распакованном VTPK файле.</param>
        /// <param name="siteCode">Код площадки.</param>
        /// <returns>Вычитанный из файла JSON.</returns>
        /// <exception cref="OfflineMapsServerException">Файл JSON не найден.</exception>
        public async Task<TDeserializedType?> ReadVtpkJsonAsync<TDeserializedType>(
            string extracktedVtpkDirectoryPath,
            string jsonPathPart,
            string siteCode) where TDeserializedType : class
        {
            var jsonPath = Path.Combine(extracktedVtpkDirectoryPath, jsonPathPart);

            // Only the file's absence is checked here. Read and parse errors propagate from the
            // stream and from JsonConvert.
            if (File.Exists(jsonPath))
            {
                TDeserializedType? json;

                using (var fs = new FileStream(jsonPath, FileMode.Open, FileAccess.Read, FileShare.Read, 4096, true))
                {
                    using (var streamReader = new StreamReader(fs))
                    {
                        var content = await streamReader.ReadToEndAsync();
                        json = JsonConvert.DeserializeObject<TDeserializedType>(content);
                    }
                }

                // This can still be null, for example when the file holds the JSON literal null.
                // The null-forgiving operator does not change the runtime value.
                return json!;
            }

            var msg = $"Json not found. Path: {jsonPath}";
            throw new OfflineMapsServerException(msg, siteCode);
        }

        /// <summary>
        /// Вычитывает VTPK root json.
        /// </summary>
        /// <param name="baseDirectoryPath">Путь к базовой директории.</param>
        /// <param name="siteCode">Код площадки.</param>
        /// <returns>VTPK root json.</returns>
        /// <exception cref="OfflineMapsServerException">Ошибка сервера.</exception>
        public async Task<VtpkRootJson?> GetVtpkRootJsonAsync(string baseDirectoryPath, string siteCode)
        {
            // The caller must pass the p12 directory itself, not the package root.
            return await ReadVtpkJsonAsync<VtpkRootJson>(baseDirectoryPath, RootJsonPathPart, siteCode);
        }

        /// <summary>
        /// Получает VTPK TileMap json.
        /// </summary>
        /// <param name="extractedVtpkDirectoryPath">Путь к распакованной VTPK.</param>
        /// <param name="siteCode">Код площадки.</param>
        public async Task<VtpkTileMapRootJson?> GetVtpkTileMapRootJsonAsync(
            string extractedVtpkDirectoryPath,
            string siteCode)
        {
            // Callers pass the package root here, because TileMapJsonPathPart already starts with
            // p12.
            return await ReadVtpkJsonAsync<VtpkTileMapRootJson>(extractedVtpkDirectoryPath, TileMapJsonPathPart, siteCode);
        }
    }
}
