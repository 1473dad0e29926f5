/*
 * Sharing settings of a map: change permission, streaming mode, cross-department access and
 * optional publication to an ArcGIS portal.
 */
using Common.Enums.EntityEnums;

namespace MiviZo.RestApi.Contracts.Maps;

public class MapSharingOptionsRestApiContract
{
    public bool CanChange { get; set; }

    public Guid MapId { get; set; }

    public MapStreamingMode StreamingMode { get; set; }

    public bool IsAccessibleInOtherDepartments { get; set; }

    public bool? IsPublicationToArcgisEnabled { get; set; }

    /// <summary>
    /// The portal group ids are held in one string, not a list.
    /// </summary>
    public string? PublicationToArcgisPortalGroupsIds { get; set; }

    public string? PublicationToArcgisPortalItemName { get; set; }

    public bool CanChangeIsAccessibleInOtherDepartments { get; set; }
}
