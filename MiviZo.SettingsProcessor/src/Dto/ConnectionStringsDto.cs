/*
 * Holds three connection strings, one per named context; each stays null until settings supply it.
 */
namespace MiviZo.SettingsProcessor.Dto;

public class ConnectionStringsDto
{
    public string CoreEntitiesContext { get; set; }
    public string DocumentArchiveContext { get; set; }
    public string LogEntitiesContext { get; set; }
}
