/*
 * Holds the map's bounding box from the root json, its X and Y limits plus their spatial
 * reference, filled by Newtonsoft by property name.
 */
using Newtonsoft.Json;
using System.Text.Json.Serialization;

namespace MiviZo.OfflineMapsServer.Services.Providers.OfflineMap.Processing.RootJson
{
    public class VtpkRootJsonFullExtent
    {
        #region Json properties.

        public double XMax { get; set; }

        public double XMin { get; set; }

        public double YMax { get; set; }

        public double YMin { get; set; }

        public VtpkRootJsonSpatialReference SpatialReference { get; set; }

        #endregion Json properties.
    }
}
