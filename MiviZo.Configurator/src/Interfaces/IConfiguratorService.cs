/*
 * Loads, saves and defaults settings, runs maintenance and the service, reports the first run and
 * whether the service is running, and exposes the bound configurator options.
 */
using MiviZo.Configurator.AppSettings;
using MiviZo.SettingsProcessor.Dto;
using System.Threading.Tasks;

namespace MiviZo.Configurator.Interfaces
{
    public interface IConfiguratorService
    {
        Task<CommandXSettingsDto> GetCommandXSettingsAsync();

        Task SaveCommandSettingsAsync(CommandXSettingsDto commandXSettings);

        Task DoCommandXSettingsMaintenanceAsync();

        bool IsItFirstRun();

        Task RunServiceAsync();

        ConfiguratorAppSettings GetConfiguratorAppSettings();

        Task<CommandXSettingsDto> GetDefaultValues();

        Task<bool> CheckServiceIsRunning();
    }
}
