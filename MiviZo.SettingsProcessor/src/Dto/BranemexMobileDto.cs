/*
 * Carries three string settings, Authority, MetadataAddress and Audience, with no defaults or
 * checks.
 */
namespace MiviZo.SettingsProcessor.Dto;

public class BranemexMobileDto
{
    public string Authority { get; set; }
    public string MetadataAddress { get; set; }
    public string Audience { get; set; }
}
