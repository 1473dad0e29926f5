/*
 * Requests a change to a map's sharing options: streaming mode, cross-department access and ArcGIS
 * publication settings. Only the map id and the streaming mode are marked required, so the other
 * values fall back to false or null.
 */
using System;
using Common.Attributes.Validation;
using Common.Enums.EntityEnums;

namespace DomainServices.Contracts.Maps
{
    public class UpdateMapSharingOptionsContract
    {
        [TranslatedRequired]
        public Guid? MapId { get; set; }

        [TranslatedRequired]
        public MapStreamingMode? StreamingMode { get; set; }

        public bool IsAccessibleInOtherDepartments { get; set; }

        public bool IsPublicationToArcgisEnabled { get; set; }

        public string PublicationToArcgisPortalGroupsIds { get; set; }

        public string PublicationToArcgisPortalItemName { get; set; }
    }
}
