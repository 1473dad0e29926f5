/*
 * Tpk repository item holding an ArcGIS Runtime tile cache; the cache is not checked, so null is
 * accepted.
 */
using Esri.ArcGISRuntime.Mapping;

namespace MiviZo.OfflineMapsServer.Dto.OfflineMap
{
    public class OfflineMapTpkDto : OfflineMapsServerRepositoryItemDto
    {
        public OfflineMapTpkDto(string fileNameWithExtension, TileCache tileCache) : base(fileNameWithExtension)
        {
            TileCache = tileCache;
        }

        public TileCache TileCache { get; private set; }
    }
}
