/*
 * Applies a settings DTO to a configuration file.
 */
using MiviZo.SettingsProcessor.Dto;

namespace MiviZo.Configurator.Interfaces
{
    public interface IConfigFileHandler
    {
        void ApplyCommandXSettingsToConfigurationFileAsync(CommandXSettingsDto settingsDto);
    }
}
