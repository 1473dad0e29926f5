/*
 * Rewrites the src attribute of one script tag in the web app's index.html so that it ends in a
 * new number each time settings are applied. The constructor binds the Configurator configuration
 * section and fixes the file path and the match pattern once.
 * ApplyCommandXSettingsToConfigurationFileAsync then reads the file through the file service,
 * changes the tag in memory and writes the whole document back to the same path.
 */
using MiviZo.Configurator.AppSettings;
using MiviZo.Configurator.Interfaces;
using MiviZo.SettingsProcessor.Dto;
using MiviZo.SettingsProcessor.Validators;

using HtmlAgilityPack;

using Microsoft.Extensions.Configuration;

namespace MiviZo.Configurator.Services.ConfigFileHandlers;

public class IndexHtmlHandler : IConfigFileHandler
{
    protected readonly ConfiguratorAppSettings configuratorAppSettings;
    protected readonly IConfiguratorFileService fileService;
    private const string scriptNode = "//script";
    private const string srcAttribute = "src";
    private string commandXWebIndexHtmlPath;
    private string indexHtmlConfigurationJsReplacementPattern;

    public IndexHtmlHandler(IConfiguration configuration, IConfiguratorFileService fileService)
    {
        var configuratorSection = configuration.GetSection("Configurator");
        configuratorAppSettings = new ConfiguratorAppSettings();
        configuratorSection.Bind(configuratorAppSettings);
        this.fileService = fileService;

        // The relative path from the Configurator section is joined to the working directory as it
        // is at construction, so a later change of directory does not move the target file.
        var currentDirectory = Directory.GetCurrentDirectory();
        PreparePaths(currentDirectory, configuratorAppSettings);
        PrepareReplacementKeys(configuratorAppSettings);
    }

    protected void PreparePaths(string currentDirectory, ConfiguratorAppSettings configuratorAppSettingsOptions)
    {
        commandXWebIndexHtmlPath =
            Path.Combine(currentDirectory, configuratorAppSettingsOptions.CommandXWebConfigFilesRelativePaths.IndexHtml);
    }

    protected void PrepareReplacementKeys(ConfiguratorAppSettings configuratorAppSettings)
    {
        indexHtmlConfigurationJsReplacementPattern =
            configuratorAppSettings.ReplacementPatterns.IndexHtmlConfigurationJsReplacementPattern;
    }

    private void UpdateConfigurationJsGuid(string filePath, HtmlDocument indexHtmlDocument)
    {
        // SelectNodes returns null rather than an empty collection when there are no script tags,
        // and the ?. below turns that into a null configurationJsNode.
        var scriptNodes = indexHtmlDocument.DocumentNode.SelectNodes(scriptNode);
        // A tag matches when its src contains the pattern anywhere. Tags without src are skipped,
        // and only the first match in document order is changed.
        var configurationJsNode = scriptNodes?.Where(x => x.Attributes[srcAttribute]?.Value?.Contains(indexHtmlConfigurationJsReplacementPattern) ?? false).FirstOrDefault();
        if (configurationJsNode == null)
        {
            ConfigurationFileValidator.HandleFileDoesntContainElement(indexHtmlConfigurationJsReplacementPattern, filePath);
        }
        else
        {
            var srcProperty = configurationJsNode.Attributes[srcAttribute];
            // The whole value is replaced, so text before or after the pattern is dropped. A src
            // of prefix + P + old suffix becomes P followed by the current tick count.
            srcProperty.Value = this.indexHtmlConfigurationJsReplacementPattern + DateTime.Now.Ticks;
        }
    }

    public void ApplyCommandXSettingsToConfigurationFileAsync(CommandXSettingsDto settingsDto)
    {
        var indexHtmlDocument = this.fileService.ReadHtmlFile(commandXWebIndexHtmlPath);
        UpdateConfigurationJsGuid(commandXWebIndexHtmlPath, indexHtmlDocument);
        this.fileService.WriteHtmlFile(commandXWebIndexHtmlPath, indexHtmlDocument);
    }
}
