/*
 * Holds default map settings: the basemap, an optional GeoPortal basemap, the viewport, the
 * basemap type and two portal flags. One constructor copies every field from a stored site
 * setting, and the parameterless one builds defaults.
 */
using DomainServices.Settings.Sites.Types;
using Enums;
using EntityEnums = Enums.EntityEnums;

namespace DomainServices.Contracts.Administration.DefaultMapSettings;

public class DefaultMapSettingsContract
{
    public BasemapSetting Basemap { get; set; }
    public BasemapSetting DefaultGeoPortalBasemap { get; set; }
    public ViewportSetting ViewportSettings { get; set; }
    public bool UsePortalSettings { get; set; }
    public EntityEnums.DefaultBasemapType DefaultBasemapType { get; set; }
    public bool UseAnonymousPortalSettingsIfPossible { get; set; }

    /// <summary>
    /// mapSettings must not be null, since each property is read from it.
    /// </summary>
    public DefaultMapSettingsContract(DefaultMapSiteSetting mapSettings)
    {
        Basemap = mapSettings.Basemap;
        DefaultGeoPortalBasemap = mapSettings.DefaultGeoPortalBasemap;
        ViewportSettings = mapSettings.ViewportSettings;
        UsePortalSettings = mapSettings.UsePortalSettings;
        DefaultBasemapType = mapSettings.DefaultBasemapType;
        UseAnonymousPortalSettingsIfPossible = mapSettings.UseAnonymousPortalSettingsIfPossible;
    }

    /// <summary>
    /// Defaults: new empty basemap and viewport objects, no GeoPortal basemap, portal settings on,
    /// ArcGIS as basemap type and anonymous portal settings off.
    /// </summary>
    public DefaultMapSettingsContract()
    {
        Basemap = new BasemapSetting();
        DefaultGeoPortalBasemap = null;
        ViewportSettings = new ViewportSetting();
        UsePortalSettings = true;
        DefaultBasemapType = EntityEnums.DefaultBasemapType.ArcGIS;
        UseAnonymousPortalSettingsIfPossible = false;
    }
}
