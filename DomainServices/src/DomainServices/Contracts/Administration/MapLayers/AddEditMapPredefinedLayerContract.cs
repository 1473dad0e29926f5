/*
 * Carries one predefined map layer through add and edit: its source (a URL, an uploaded file or a
 * portal item), its display options, an optional group and a username. It is also nested inside
 * GetMapPredefinedLayerGroupContract and MapPredefinedLayerFormContract.
 */
using Common.Enums;
using Common.Enums.EntityEnums;

namespace DomainServices.Contracts.Administration.MapLayers
{
    public class AddEditMapPredefinedLayerContract
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public string Url { get; set; }
        public string FileName { get; set; }
        public PredefinedMapLayerTypeEnum LayerType { get; set; }
        public bool LoadAutomaticallyOnMap { get; set; }
        public OfflineMapsServerFileStatusEnum? LayerProcessingStatus { get; set; }
        public string OfflineMapsServerFileName { get; set; }
        public bool? Visible { get; set; }
        public string VisibleSublayers { get; set; }
        public string PortalItemId { get; set; }
        public LayerFromUrlTypeEnum? LayerFromUrlType { get; set; }
        public string ArcGISOnlineLayerType { get; set; }
        public Guid? GroupId { get; set; }
        public string UrlLayerType { get; set; }
        public string UserName { get; set; }
        /// <summary>
        /// Only reports whether a password is stored; the contract has no field that holds the
        /// password itself.
        /// </summary>
        public bool PasswordExists { get; set; }
    }
}
