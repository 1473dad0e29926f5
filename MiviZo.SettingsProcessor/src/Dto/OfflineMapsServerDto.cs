/*
 * Holds a base path and a base temp path, both plain strings.
 */
namespace MiviZo.SettingsProcessor.Dto;

public class OfflineMapsServerDto
{
    public string BasePath { get; set; }
    public string BaseTempPath { get; set; }
}
