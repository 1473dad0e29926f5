/*
 * Coordinates applying the settings: every injected file processor writes its configuration file
 * first, then every config processor applies system-level changes such as the service
 * registration. Processors run one at a time, in the order the injected sequences yield them, and
 * an exception from any one of them stops the rest. RunService only delegates to the run executor.
 */
using MiviZo.SettingsProcessor.Abstracts;
using MiviZo.SettingsProcessor.Dto;
using MiviZo.SettingsProcessor.Interfaces;

namespace MiviZo.SettingsProcessor.Services;

public class SettingsProcessorService : ISettingsProcessorService
{
    private readonly IEnumerable<ConfigFileProcessorBase> configFilesProcessors;
    private readonly IEnumerable<ConfigProcessorBase> configProcessors;
    private readonly IRunServiceExecutor runServiceExecutor;

    public SettingsProcessorService(IEnumerable<ConfigFileProcessorBase> configFilesProcessors,
        IEnumerable<ConfigProcessorBase> configProcessors,
        IRunServiceExecutor runServiceExecutor)
    {
        this.configFilesProcessors = configFilesProcessors;
        this.configProcessors = configProcessors;
        this.runServiceExecutor = runServiceExecutor;
    }

    public async Task ApplySettingsToConfigurationFiles(SettingsProcessorParametersDto processorParametersDto,
        CommandXSettingsDto currentSettingsDto)
    {
        // Files are written before the config processors run, so a service that one of them
        // restarts starts after its configuration is already on disk.
        foreach (var configFileProcessor in configFilesProcessors)
        {
            // Every processor gets the same settings object; ConfigurationJsProcessor may fill in
            // a default authorization-header key on it, and later processors see that change.
            await configFileProcessor.ApplySettingsToConfigFileAsync(currentSettingsDto, processorParametersDto);
        }

        foreach (var configProcessor in configProcessors)
        {
            await configProcessor.ApplySettingsAsync(currentSettingsDto);
        }
    }

    public async Task RunService()
    {
        await runServiceExecutor.Execute();
    }
}
