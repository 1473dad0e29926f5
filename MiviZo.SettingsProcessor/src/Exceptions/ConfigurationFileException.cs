namespace MiviZo.SettingsProcessor.Exceptions;

/// <summary>
/// Exception relating to missing or incorrectly structured configuration files.
/// </summary>
[Serializable]
public class ConfigurationFileException : Exception
{
    /// <summary>
    /// Thrown for missing files and for templates lacking a required placeholder.
    /// </summary>
    public ConfigurationFileException(string message) : base(message)
    {
    }
}
