/*
 * Holds the tilemap index, with four slots per node; a nested array or a 1 marks a present child
 * tile.
 */
using Newtonsoft.Json;
using System.Text.Json.Serialization;

namespace MiviZo.OfflineMapsServer.Services.Providers.OfflineMap.Vtpk.StylesRootJson
{
    public class VtpkTileMapRootJson
    {
        #region Json properties.

        /// <summary>
        /// Только массив.
        /// </summary>
        public IEnumerable<object> Index { get; set; }

        #endregion Json properties.
    }
}
