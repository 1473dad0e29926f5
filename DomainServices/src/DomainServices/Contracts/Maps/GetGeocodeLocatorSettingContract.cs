/*
 * Builds geocoding settings from an ArcGIS setting that may be null.
 */
using DomainServices.Settings.Shared;

namespace DomainServices.Contracts.Maps;

public class GetGeocodeLocatorSettingContract
{
    public GetGeocodeLocatorSettingContract(ArcgisSetting arcgisSetting)
    {
        // Uses the configured Geo URL only when the setting exists and IsLocatorDefault is false.
        // A null setting falls back to the default locator URL and leaves the default city null.
        GeocodeLocatorUrl = arcgisSetting is { IsLocatorDefault: false }
            ? arcgisSetting.Geo 
            : ArcgisSetting.DefaultGeolocatorUrl;

        GeocodeLocatorDefaultCity = arcgisSetting?.LocatorDefaultCity;
    }
    
    public string GeocodeLocatorUrl { get; set; }

    public string GeocodeLocatorDefaultCity { get; set; }
}
