
/*
 * Default map options held per site as JSON; a fresh instance starts with new Basemap and
 * ViewportSettings objects, no geoportal basemap, portal settings on, and the ArcGIS basemap type.
 */
namespace DomainServices.Settings.Sites.Types
{
    public class DefaultMapSiteSetting
    {
        public BasemapSetting Basemap { get; set; } = new BasemapSetting();
        public BasemapSetting DefaultGeoPortalBasemap { get; set; } = null;
        public ViewportSetting ViewportSettings { get; set; } = new ViewportSetting();
        public bool UsePortalSettings { get; set; } = true;
        public Enums.EntityEnums.DefaultBasemapType DefaultBasemapType { get; set; } = Enums.EntityEnums.DefaultBasemapType.ArcGIS;
        public bool UseAnonymousPortalSettingsIfPossible { get; set; } = false;
    }
}
