extern alias settings;
using HtmlAgilityPack;
using Microsoft.Extensions.Configuration;
using settings::MiviZo.Configurator.AppSettings;
using settings::MiviZo.Configurator.Services;
using settings::MiviZo.Configurator.Services.ConfigFileHandlers;
using settings::MiviZo.SettingsProcessor.Dto;
using settings::MiviZo.SettingsProcessor.Exceptions;
using settings::MiviZo.SettingsProcessor.Services;
using settings::MiviZo.SettingsProcessor.Services.ConfigFilesProcessors;
using Newtonsoft.Json.Linq;

namespace Backend.Tests.Configurator;

public sealed class ConfigFileHandlersTests : IDisposable
{
    private const string Template = "window.backendUrl = '[be]'; window.frontendUrl = '[fe]'; window.dateFormat = '[df]'; window.authorizationHeader = '[window_authorizationHeader_ReplacementKey]';";

    private readonly string folder = Directory.CreateTempSubdirectory("configurator-tests-").FullName;
    private readonly SettingsProcessorFileService fileService = new();

    public void Dispose() => Directory.Delete(folder, true);

    private static CommandXSettingsDto Settings() => new()
    {
        BackendUrl = "https://cx.example/api",
        FrontendUrl = "https://cx.example",
        DefaultDateFormat = "dd.MM.yyyy",
        AuthorizationHeader = "X-API-Authorization",
        ConfigurationJsBackendUrlReplacementKey = "[be]",
        ConfigurationJsFrontendUrlReplacementKey = "[fe]",
        ConfigurationJsDateFormatReplacementKey = "[df]",
        EnvFileRows = new SettingsEnvFileRowsDto { DEV_SERVER_PORT = "4200" },
    };

    [Fact]
    public async Task ConfigurationJs_is_written_from_the_template_with_the_settings_values()
    {
        var destination = Path.Combine(folder, "configuration.js");

        await new ConfigurationJsProcessor(fileService).ApplySettingsToConfigFileAsync(Settings(), new SettingsProcessorParametersDto("unused.json", Template, destination));

        Assert.Equal(
            "window.backendUrl = 'https://cx.example/api'; window.frontendUrl = 'https://cx.example'; window.dateFormat = 'dd.MM.yyyy'; window.authorizationHeader = 'X-API-Authorization';",
            File.ReadAllText(destination));
    }

    [Fact]
    public async Task ConfigurationJs_in_debug_points_the_frontend_to_the_local_dev_server()
    {
        var destination = Path.Combine(folder, "configuration.js");

        await new ConfigurationJsProcessor(fileService).ApplySettingsToConfigFileAsync(Settings(), new SettingsProcessorParametersDto("unused.json", Template, destination, isDebug: true));

        Assert.Contains("window.frontendUrl = 'http://localhost:4200'", File.ReadAllText(destination));
    }

    [Fact]
    public async Task ConfigurationJs_template_without_a_key_fails_and_leaves_the_file_alone()
    {
        var destination = Path.Combine(folder, "configuration.js");
        File.WriteAllText(destination, "old");

        var error = await Assert.ThrowsAsync<ConfigurationFileException>(() =>
            new ConfigurationJsProcessor(fileService).ApplySettingsToConfigFileAsync(Settings(), new SettingsProcessorParametersDto("unused.json", Template.Replace("[df]", ""), destination)));

        Assert.Contains("[df]", error.Message);
        Assert.Equal("old", File.ReadAllText(destination));
    }

    [Fact]
    public async Task ConfigurationJs_blank_authorization_key_falls_back_to_the_default_key()
    {
        var destination = Path.Combine(folder, "configuration.js");
        var settings = Settings();
        settings.ConfigurationJsAuthorizationHeaderReplacementKey = " ";

        await new ConfigurationJsProcessor(fileService).ApplySettingsToConfigFileAsync(settings, new SettingsProcessorParametersDto("unused.json", Template, destination));

        Assert.Equal("[window_authorizationHeader_ReplacementKey]", settings.ConfigurationJsAuthorizationHeaderReplacementKey);
        Assert.Contains("'X-API-Authorization'", File.ReadAllText(destination));
    }

    [Theory]
    [InlineData(3, "PostgreSQL")]
    [InlineData(2, "LocalDB")]
    [InlineData(9, "SqlServer")]
    public async Task Json_settings_files_get_the_DatabaseProvider_named_from_DatabaseType(int databaseType, string provider)
    {
        var path = Path.Combine(folder, "CommandXSettings.json");

        await fileService.WriteFileAsync(path, $"{{\"DatabaseType\":{databaseType}}}");

        Assert.Equal(provider, JObject.Parse(File.ReadAllText(path))["DatabaseProvider"]!.Value<string>());
    }

    [Fact]
    public async Task Other_files_are_written_unchanged()
    {
        var path = Path.Combine(folder, "settings.txt");

        await fileService.WriteFileAsync(path, "{\"DatabaseType\":3}");

        Assert.Equal("{\"DatabaseType\":3}", File.ReadAllText(path));
    }

    private sealed class IndexHtmlHandlerIn : IndexHtmlHandler
    {
        public IndexHtmlHandlerIn(IConfiguration configuration, string folder)
            : base(configuration, new ConfiguratorFileService(new SettingsProcessorFileService()))
        {
            PreparePaths(folder, configuratorAppSettings);
        }
    }

    private IndexHtmlHandlerIn IndexHtmlHandler() => new(
        new ConfigurationBuilder().AddInMemoryCollection(new Dictionary<string, string>
        {
            ["Configurator:CommandXWebConfigFilesRelativePaths:IndexHtml"] = "index.html",
            ["Configurator:ReplacementPatterns:IndexHtmlConfigurationJsReplacementPattern"] = "configuration.js?v=",
        }).Build(),
        folder);

    [Fact]
    public void IndexHtml_configuration_script_gets_a_new_version_stamp()
    {
        var path = Path.Combine(folder, "index.html");
        File.WriteAllText(path, "<html><head><script src=\"main.js\"></script><script src=\"configuration.js?v=1\"></script></head><body></body></html>");

        IndexHtmlHandler().ApplyCommandXSettingsToConfigurationFileAsync(Settings());

        var document = new HtmlDocument();
        document.Load(path);
        var sources = document.DocumentNode.SelectNodes("//script").Select(x => x.GetAttributeValue("src", "")).ToList();
        Assert.Equal("main.js", sources[0]);
        Assert.Matches(@"^configuration\.js\?v=\d+$", sources[1]);
        Assert.NotEqual("configuration.js?v=1", sources[1]);
    }

    [Fact]
    public void IndexHtml_without_the_configuration_script_fails_naming_the_pattern_and_the_file()
    {
        var path = Path.Combine(folder, "index.html");
        File.WriteAllText(path, "<html><head><script src=\"main.js\"></script></head></html>");

        var error = Assert.Throws<ConfigurationFileException>(() => IndexHtmlHandler().ApplyCommandXSettingsToConfigurationFileAsync(Settings()));

        Assert.Equal($"Virgin file doesn't contain: configuration.js?v=. Destination file: {path}.", error.Message);
    }
}
