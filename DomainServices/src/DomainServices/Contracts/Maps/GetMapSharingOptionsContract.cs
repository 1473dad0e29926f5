using System;
using Common.Enums.EntityEnums;

namespace DomainServices.Contracts.Maps;

/// <summary>
/// Sharing options of a map and whether the caller may change them.
/// </summary>
public class GetMapSharingOptionsContract
{
    public bool CanChange { get; set; }

    public Guid MapId { get; set; }
    
    public MapStreamingMode StreamingMode { get; set; }
    
    public bool IsAccessibleInOtherDepartments { get; set; }
    
    /// <summary>
    /// Gets or sets whether the map has already been published to ArcGIS Online.
    /// </summary>
    /// <remarks>
    /// Has value when <see cref="CanChange"/> is true.
    /// </remarks>
    public bool? IsPublicationToArcgisEnabled { get; set; }
    
    /// <summary>
    /// Gets or sets ArcGIS Online groups to which the map has been published.
    /// </summary>
    /// <remarks>
    /// Has value when <see cref="CanChange"/> is true and map has already been published.
    /// </remarks>
    public string? PublicationToArcgisPortalGroupsIds { get; set; }
    
    /// <summary>
    /// Gets or sets the name of ArcGIS Online hosted feature service under which AlveTo map has been published.
    /// </summary>
    /// <remarks>
    /// Has value when <see cref="CanChange"/> is true and map has already been published.
    /// </remarks>
    public string? PublicationToArcgisPortalItemName { get; set; }
    
    /// <summary>
    /// Separate from CanChange, so this one option can be locked while others stay editable.
    /// </summary>
    public bool CanChangeIsAccessibleInOtherDepartments { get; set; }
}
