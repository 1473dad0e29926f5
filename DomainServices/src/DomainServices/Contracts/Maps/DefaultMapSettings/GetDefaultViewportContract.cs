/*
 * Default map viewport for a site: start position, zoom, start-point mode, and the constraint
 * extent with minimum and maximum zoom.
 */
using DomainServices.Settings.Sites.Types;
using Common.Enums.EntityEnums;

namespace DomainServices.Contracts.Maps.DefaultMapSettings;

public class GetDefaultViewportContract
{
    public double? Latitude { get; set; }
    public double? Longitude { get; set; }
    public byte? Zoom { get; set; }

    public DefaultMapStartPointEnum DefaultMapStartPoint { get; set; }

    #region Constraints
    public MapExtent ConstraintsExtent { get; set; } = null;
    public int ConstraintsMinZoom { get; set; }
    public int ConstraintsMaxZoom { get; set; }
    #endregion Constraints

    public GetDefaultViewportContract()
    {
    }

    /// <summary>
    /// Copies every field from mapSettings.ViewportSettings, so both mapSettings and
    /// ViewportSettings must be non-null. Latitude, Longitude and Zoom stay nullable, while the
    /// constraint zooms are plain ints.
    /// </summary>
    public GetDefaultViewportContract(DefaultMapSiteSetting mapSettings)
    {
        Latitude = mapSettings.ViewportSettings.Latitude;
        Longitude = mapSettings.ViewportSettings.Longitude;
        Zoom = mapSettings.ViewportSettings.Zoom;
        ConstraintsExtent = mapSettings.ViewportSettings.ConstraintsExtent;
        ConstraintsMinZoom = mapSettings.ViewportSettings.ConstraintsMinZoom;
        ConstraintsMaxZoom = mapSettings.ViewportSettings.ConstraintsMaxZoom;
        DefaultMapStartPoint = mapSettings.ViewportSettings.DefaultMapStartPoint;
    }
}
