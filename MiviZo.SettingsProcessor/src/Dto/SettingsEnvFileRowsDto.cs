/*
 * Holds the dev server port, which FrontendUrlHelper appends to localhost in debug mode.
 */
namespace MiviZo.SettingsProcessor.Dto;

public class SettingsEnvFileRowsDto
{
    public string DEV_SERVER_PORT { get; set; }
}
