/*
 * Toggles the service: it stops the service if it is running and otherwise starts it. The command
 * service skips the start when the service is not installed, so on an uninstalled service nothing
 * happens.
 */
using MiviZo.SettingsProcessor.Interfaces;

namespace MiviZo.SettingsProcessor.Services.Executors
{
    public class RunServiceExecutor : IRunServiceExecutor
    {
        private readonly ISettingsProcessorCommandService settingsProcessorCommandService;

        public RunServiceExecutor(ISettingsProcessorCommandService settingsProcessorCommandService)
        {
            this.settingsProcessorCommandService = settingsProcessorCommandService;
        }

        public async Task Execute()
        {
            if (await settingsProcessorCommandService.CheckServiceIsRunning())
            {
                await settingsProcessorCommandService.StopService();
            }
            else
            {
                await settingsProcessorCommandService.StartService();
            }
        }
    }
}
