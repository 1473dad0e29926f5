/*
 * Defines the entry points: apply the settings to every configuration target, or run the service
 * toggle.
 */
using MiviZo.SettingsProcessor.Dto;

namespace MiviZo.SettingsProcessor.Interfaces;

public interface ISettingsProcessorService
{
    Task ApplySettingsToConfigurationFiles(SettingsProcessorParametersDto processorParametersDto,
        CommandXSettingsDto currentSettingsDto);

    Task RunService();
}
