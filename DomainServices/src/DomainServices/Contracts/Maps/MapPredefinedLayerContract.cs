/*
 * Describes a predefined map layer: its type and source (URL, offline file name and processing
 * status, portal item, URL layer type), its visibility and auto-load settings, an optional group
 * with that group's own visibility and auto-load flags, and a user name. The password itself is
 * not carried; PasswordExists only flags whether one exists.
 */
using Common.Enums;
using Common.Enums.EntityEnums;
using System;

namespace DomainServices.Contracts.Maps
{
    public class MapPredefinedLayerContract
    {
        public Guid Id { get; set; }

        public PredefinedMapLayerTypeEnum LayerType { get; set; }

        public bool LoadAutomaticallyOnMap { get; set; }

        public string Url { get; set; }

        public OfflineMapsServerFileStatusEnum? LayerProcessingStatus { get; set; }

        public string OfflineMapsServerFileName { get; set; }

        public string PortalItemId{ get; set; }

        public bool? Visible { get; set; }

        public string VisibleSublayers { get; set; }

        public LayerFromUrlTypeEnum? LayerFromUrlType { get; set; }

        public string ArcGISOnlineLayerType { get; set; }

        public string Name { get; set; }

        public Guid? GroupId { get; set; }

        public bool? GroupVisible { get; set; }

        public bool? GroupLoadAutomaticallyOnMap { get; set; }

        public string UrlLayerType { get; set; }
        
        public string UserName { get; set; }
        
        public bool PasswordExists { get; set; }
    }
}
