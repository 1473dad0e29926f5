/*
 * Holds the fixed parameters of one run: the settings file path, the unmodified configuration.js
 * template text, the path where the filled-in file is written, and a debug flag. All of them are
 * set once in the constructor and are read-only afterwards.
 */
namespace MiviZo.SettingsProcessor.Dto;

public class SettingsProcessorParametersDto
{
    public string SettingsFilePath { get; }
    /// <summary>
    /// Never modified, because Replace returns a new string; the same template can therefore be
    /// applied again.
    /// </summary>
    public string ConfigurationJsVirginContent { get; }
    public string ConfigurationJsDestinationFilePath { get; }
    /// <summary>
    /// When true, FrontendUrlHelper returns a localhost URL instead of FrontendUrl.
    /// </summary>
    public bool IsDebug { get; }

    public SettingsProcessorParametersDto(string settingsFilePath, string configurationJsVirginContent,
        string configurationJsDestinationFilePath,
        bool isDebug = false)
    {
        SettingsFilePath = settingsFilePath;
        ConfigurationJsVirginContent = configurationJsVirginContent;
        ConfigurationJsDestinationFilePath = configurationJsDestinationFilePath;
        IsDebug = isDebug;
    }
}
