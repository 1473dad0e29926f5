using MiviZo.SettingsProcessor.Dto;
using MiviZo.SettingsProcessor.Interfaces;

namespace MiviZo.SettingsProcessor.Abstracts;

/// <summary>
///     Defines a base class for the other classes that affect the validity/correctness of changes of other, from themselves, configuration files.
/// </summary>
public abstract class ConfigFileProcessorBase
{
    /// <summary>
    /// Shared with subclasses so all file writes go through one service.
    /// </summary>
    protected readonly ISettingsProcessorFileService settingsProcessorFilesService;

    public ConfigFileProcessorBase(ISettingsProcessorFileService settingsProcessorFileService)
    {
        settingsProcessorFilesService = settingsProcessorFileService;
    }

    public abstract Task ApplySettingsToConfigFileAsync(CommandXSettingsDto settingsDto,
        SettingsProcessorParametersDto processorParametersDto);
}
