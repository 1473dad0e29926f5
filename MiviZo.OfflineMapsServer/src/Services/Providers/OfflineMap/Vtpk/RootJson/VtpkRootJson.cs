using MiviZo.OfflineMapsServer.Services.Providers.OfflineMap.Processing.RootJson;
using Newtonsoft.Json;
using System.Text.Json.Serialization;

namespace MiviZo.OfflineMapsServer.Services.Providers.OfflineMap.Vtpk.RootJson
{
    /// <summary>
    /// Deserialized with Newtonsoft.Json, so property names match JSON keys case-insensitively by
    /// default.
    /// </summary>
    public class VtpkRootJson
    {
        #region Json properties.

        /// <summary>
        /// Информация о ресурсе.
        /// </summary>
        public VtpkRootJsonResourceInfo ResourceInfo { get; set; }

        /// <summary>
        /// Инфо о тайлах.
        /// </summary>
        public VtpkRootJsonTileInfo TileInfo { get; set; }

        /// <summary>
        /// Полный размер карты.
        /// </summary>
        public VtpkRootJsonFullExtent FullExtent { get; set; }

        /// <summary>
        /// Пример URL-а для получения тайла.
        /// </summary>
        public string[] Tiles { get; set; }

        #endregion Json properties.
    }
}
