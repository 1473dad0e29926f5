/*
 * Says whether the program runs as a Windows service and which account it runs under.
 */
namespace MiviZo.SettingsProcessor.Dto;

public class ExecutionModeSettingsDto
{
    public bool RunAsService { get; set; }
    public string ServiceAccountName { get; set; }
    public string ServiceAccountPassword { get; set; }

    /// <summary>
    /// RunAsService starts as true, so settings JSON that omits it still leads
    /// ExecutionModeProcessor to install the service.
    /// </summary>
    public ExecutionModeSettingsDto()
    {
        RunAsService = true;
    }
}
