/*
 * Describes a site basemap. A new instance starts with a preset Id and the ArcgisPortalItem type.
 */
using Common.Enums.EntityEnums;

namespace DomainServices.Settings.Sites.Types;

public class BasemapSetting
{
    public string Id { get; set; } = "588f0e0acc514c11bc7c898fed9fc651";

    public BaseMapType BasemapType { get; set; } = BaseMapType.ArcgisPortalItem;

    public string? FileName { get; set; }

    /// <summary>
    /// Left unset, this is Guid.Empty.
    /// </summary>
    public Guid ClientId { get; set; }

    public string? LayerObject { get; set; }

    public bool IsPortalPrivateBasemap { get; set; }
}
