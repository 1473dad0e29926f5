using MiviZo.SettingsProcessor.Dto;
using MiviZo.SettingsProcessor.Interfaces;

namespace MiviZo.SettingsProcessor.Abstracts;

/// <summary>
///     Defines a base class for the other classes that supplement the selection of services or types of storages used.
/// </summary>
public abstract class ConfigProcessorBase
{
    public abstract Task ApplySettingsAsync(CommandXSettingsDto settingsDto);
}
