/*
 * Defines the service lifecycle: query the installed and running state, install with optional
 * account credentials, start, stop, restart and delete. SettingsProcessorCommandService implements
 * it with sc commands.
 */
namespace MiviZo.SettingsProcessor.Interfaces;

public interface ISettingsProcessorCommandService
{
    Task StartService();
    Task StopService();
    Task RestartService();
    Task<bool> CheckServiceIsInstalled();
    Task<bool> CheckServiceIsRunning();
    Task InstallService(string serviceAccountName, string serviceAccountpassword);
    Task DeleteService();
}
