/*
 * Holds only the log directory path, which stays null unless configured.
 */
namespace MiviZo.SettingsProcessor.Dto;

public class NLogDto
{
    public string LogDirectory { get; set; }
}
