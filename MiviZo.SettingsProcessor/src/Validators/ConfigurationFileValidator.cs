/*
 * Raises ConfigurationFileException for configuration problems: a missing file, or a template that
 * lacks a required placeholder.
 */
using MiviZo.SettingsProcessor.Exceptions;

namespace MiviZo.SettingsProcessor.Validators;

public static class ConfigurationFileValidator
{
    public static void Validate(string filePath)
    {
        // Only the file's existence is checked here.
        if (!File.Exists(filePath))
        {
            var message = $"File not found: {filePath}.";
            throw new ConfigurationFileException(message);
        }
    }

    /// <summary>
    /// Always throws, with the missing placeholder and the destination path in the message.
    /// </summary>
    public static void HandleFileDoesntContainElement(string requiredElement, string destinationFilePath)
    {
        var message = $"Virgin file doesn't contain: {requiredElement}. Destination file: {destinationFilePath}.";
        throw new ConfigurationFileException(message);
    }
}
