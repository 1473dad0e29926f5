/*
 * Describes a grid layer source: its type, which defaults to PredefinedMerged, plus the URL, the
 * offline file name and processing status, the portal item id, and visibility and sublayer
 * settings.
 */
using Common.Enums;
using Common.Enums.EntityEnums;

namespace DomainServices.Contracts.Maps
{
    public class GridLayerContract
    {
        public GridLayerTypeEnum GridLayerType { get; set; } = GridLayerTypeEnum.PredefinedMerged;
        public string Url { get; set; }
        public OfflineMapsServerFileStatusEnum? LayerProcessingStatus { get; set; }
        public string OfflineMapsServerFileName { get; set; }
        public string PortalItemId{ get; set; }

        public bool? Visible { get; set; }

        public string VisibleSublayers { get; set; }

        public string ArcGISOnlineLayerType { get; set; }

        public string UrlLayerType { get; set; }
    }
}
