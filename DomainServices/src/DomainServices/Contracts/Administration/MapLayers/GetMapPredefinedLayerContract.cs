/*
 * Read view of a predefined map layer, shaped for display rather than editing. Enum values are
 * wrapped in EnumContract, and most text fields are nullable.
 */
using Common.Enums;
using Common.Enums.EntityEnums;

namespace DomainServices.Contracts.Administration.MapLayers
{
    public class GetMapPredefinedLayerContract
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public string? Url { get; set; }
        public string? FileName { get; set; }
        public string? PortalItemId { get; set; }
        public EnumContract<PredefinedMapLayerTypeEnum> LayerType { get; set; }
        public bool LoadAutomaticallyOnMap { get; set; }
        /// <summary>
        /// Both the wrapper and the value are nullable, so a layer without a processing status
        /// carries null instead of an enum default.
        /// </summary>
        public EnumContract<OfflineMapsServerFileStatusEnum>? LayerProcessingStatus { get; set; }
        public string? OfflineMapsServerFileName { get; set; }
        public bool? Visible { get; set; }
        public string? VisibleSublayers { get; set; }
        public LayerFromUrlTypeEnum? LayerFromUrlType { get; set; }
        public string? ArcGISOnlineLayerType { get; set; }
        public bool IsCockpitLayer { get; set; }
        public string? UrlLayerType { get; set; }
    }
}
