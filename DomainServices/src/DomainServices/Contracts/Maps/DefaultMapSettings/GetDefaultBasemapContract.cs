/*
 * Default basemap settings for a site's map, copied from a DefaultMapSiteSetting.
 */
using DomainServices.Settings.Sites.Types;

namespace DomainServices.Contracts.Maps.DefaultMapSettings;

public class GetDefaultBasemapContract
{
    public BasemapSetting Basemap { get; set; }
    public BasemapSetting DefualtBasemap { get; set; }

    public GetDefaultBasemapContract()
    {
    }

    /// <summary>
    /// DefualtBasemap receives DefaultGeoPortalBasemap, and a null mapSettings throws
    /// NullReferenceException.
    /// </summary>
    public GetDefaultBasemapContract(DefaultMapSiteSetting mapSettings)
    {
        Basemap = mapSettings.Basemap;
        DefualtBasemap = mapSettings.DefaultGeoPortalBasemap;
    }
}
