using MiviZo.SettingsProcessor.Dto;
using MiviZo.SettingsProcessor.Abstracts;
using MiviZo.SettingsProcessor.Helpers;
using MiviZo.SettingsProcessor.Interfaces;
using MiviZo.SettingsProcessor.Validators;

namespace MiviZo.SettingsProcessor.Services.ConfigFilesProcessors;

/// <summary>
/// Writes configuration.js from the untouched template by swapping placeholder keys for setting
/// values.
/// </summary>
public class ConfigurationJsProcessor : ConfigFileProcessorBase
{
    public ConfigurationJsProcessor(ISettingsProcessorFileService settingsProcessorFileService) : base(
        settingsProcessorFileService)
    {
    }

    /// <summary>
    /// Validates that the virgin content of the configuration file contains all required elements.
    /// </summary>
    /// <param name="settingsDto">The settings containing the replacement keys to check.</param>
    /// <param name="processorParametersDto">The parameters containing the file content and path.</param>
    /// <exception cref="ConfigurationFileException">
    /// Thrown when a required replacement key is missing from the file content.
    /// </exception>
    /// <remarks>
    /// This method performs validation for BackendUrl, FrontendUrl, DefaultDateFormat and AuthorizationHeader keys.
    /// If the AuthorizationHeader key is not provided (null or white space), the default key is used.
    /// </remarks>
    private void ValidateElements(CommandXSettingsDto settingsDto,
        SettingsProcessorParametersDto processorParametersDto)
    {
        // Mandatory validations
        if (!processorParametersDto.ConfigurationJsVirginContent.Contains(
                settingsDto.ConfigurationJsBackendUrlReplacementKey))
        {
            ConfigurationFileValidator.HandleFileDoesntContainElement(
                settingsDto.ConfigurationJsBackendUrlReplacementKey,
                processorParametersDto.ConfigurationJsDestinationFilePath);
        }

        if (!processorParametersDto.ConfigurationJsVirginContent.Contains(
                settingsDto.ConfigurationJsFrontendUrlReplacementKey))
        {
            ConfigurationFileValidator.HandleFileDoesntContainElement(
                settingsDto.ConfigurationJsFrontendUrlReplacementKey,
                processorParametersDto.ConfigurationJsDestinationFilePath);
        }

        if (!processorParametersDto.ConfigurationJsVirginContent.Contains(
                settingsDto.ConfigurationJsDateFormatReplacementKey))
        {
            ConfigurationFileValidator.HandleFileDoesntContainElement(
                settingsDto.ConfigurationJsDateFormatReplacementKey,
                processorParametersDto.ConfigurationJsDestinationFilePath);
        }

        // If the key is not provided (null or white space), fall back to the default key
        if (string.IsNullOrWhiteSpace(settingsDto.ConfigurationJsAuthorizationHeaderReplacementKey))
        {
            // Mutates the shared settings object, so later users of settingsDto see the default
            // key as well.
            settingsDto.ConfigurationJsAuthorizationHeaderReplacementKey = "[window_authorizationHeader_ReplacementKey]";
        }

        // Every key is checked before replacing, so a template missing a placeholder fails instead
        // of shipping an unfilled value.
        if (!processorParametersDto.ConfigurationJsVirginContent.Contains(
                settingsDto.ConfigurationJsAuthorizationHeaderReplacementKey))
        {
            ConfigurationFileValidator.HandleFileDoesntContainElement(
                settingsDto.ConfigurationJsAuthorizationHeaderReplacementKey,
                processorParametersDto.ConfigurationJsDestinationFilePath);
        }
    }

    /// <summary>
    /// Generates the new configuration.js file content by replacing placeholder keys with actual values.
    /// </summary>
    /// <param name="settingsDto">The CommandX settings containing URLs, keys, and other configuration values.</param>
    /// <param name="processorParametersDto">The processor parameters containing the virgin content and file paths.</param>
    /// <returns>
    /// The new configuration file content with all placeholder keys replaced with their corresponding values.
    /// </returns>
    /// <exception cref="ConfigurationFileException">
    /// Thrown when required replacement keys are missing from the virgin content.
    /// </exception>
    /// <remarks>
    /// This method:
    /// 1. Validates that all required keys exist in the virgin content
    /// 2. Determines the frontend URL based on debug mode (localhost:port or custom URL)
    /// 3. Performs replacements for BackendUrl, FrontendUrl, DefaultDateFormat, and AuthorizationHeader
    /// </remarks>
    private string GetConfigurationJsNewContent(CommandXSettingsDto settingsDto,
        SettingsProcessorParametersDto processorParametersDto)
    {
        this.ValidateElements(settingsDto, processorParametersDto);

        var frontendUrl = FrontendUrlHelper.GetUrl(settingsDto, processorParametersDto);

        // Replacements run in sequence over the output of the previous one, so a value containing
        // a later key gets that key replaced too. A null or empty key makes Replace throw.
        var newContent = processorParametersDto.ConfigurationJsVirginContent
            .Replace(settingsDto.ConfigurationJsBackendUrlReplacementKey, settingsDto.BackendUrl)
            .Replace(settingsDto.ConfigurationJsFrontendUrlReplacementKey, frontendUrl)
            .Replace(settingsDto.ConfigurationJsDateFormatReplacementKey, settingsDto.DefaultDateFormat)
            .Replace(settingsDto.ConfigurationJsAuthorizationHeaderReplacementKey,
                settingsDto.AuthorizationHeader);

        return newContent;
    }

    public override async Task ApplySettingsToConfigFileAsync(CommandXSettingsDto settingsDto,
        SettingsProcessorParametersDto processorParametersDto)
    {
        // Content is built and checked fully before the file is opened, so a validation failure
        // leaves the destination file unchanged.
        var configJsNewContent = GetConfigurationJsNewContent(settingsDto, processorParametersDto);

        await settingsProcessorFilesService.WriteFileAsync(processorParametersDto.ConfigurationJsDestinationFilePath,
            configJsNewContent);
    }
}
