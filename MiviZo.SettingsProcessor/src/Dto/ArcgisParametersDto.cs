/*
 * Holds two ArcGIS API address strings; nothing here sets a default or checks them.
 */
namespace MiviZo.SettingsProcessor.Dto;

public class ArcgisParametersDto
{
    public string ArcgisJsApiUrl { get; set; }
    public string ArcgisStaticApiUrl { get; set; }
}
