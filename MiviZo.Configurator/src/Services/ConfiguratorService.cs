/*
 * Keeps the product's settings JSON file up to date and pushes its values into the installed web
 * app's configuration files. At construction it resolves paths against the entry assembly's folder
 * and loads an embedded configuration.js file, blocking until both are done; this also sets the
 * settings file path that every other method uses. Maintenance starts from the embedded defaults,
 * overlays selected values from the existing file, writes the result, reads it back and applies
 * it. Applying runs the settings processor first and then each registered file handler; saving
 * applies before it writes.
 */
using System.Reflection;

using MiviZo.Configurator.AppSettings;
using MiviZo.Configurator.Interfaces;
using MiviZo.SettingsProcessor.Dto;
using MiviZo.SettingsProcessor.Interfaces;

using Microsoft.Extensions.Configuration;

namespace MiviZo.Configurator.Services;

public class ConfiguratorService : IConfiguratorService
{
    private readonly ConfiguratorAppSettings configuratorAppSettings;
    private readonly IConfiguratorFileService configuratorFileService;
    /// <summary>
    /// Materialized once, so every apply walks the same handlers in the order the container
    /// supplied them.
    /// </summary>
    private readonly List<IConfigFileHandler> configFilesHandlers;
    private readonly ISettingsProcessorService settingsProcessorService;
    private readonly ISettingsProcessorFileService settingsProcessorFileService;
    private readonly ISettingsProcessorCommandService settingsProcessorCommandService;
    private readonly SettingsProcessorParametersDto settingsProcessorParameters;
    /// <summary>
    /// Set as a side effect of PrepareProcessorParametersDtoAsync rather than directly in the
    /// constructor; it stays null until that call has run.
    /// </summary>
    private string commandXSettingsFilePath;

    public ConfiguratorService(IConfiguration configuration, IConfiguratorFileService configuratorFileService,
        IEnumerable<IConfigFileHandler> configFilesHandlers, ISettingsProcessorService settingsProcessorService,
        ISettingsProcessorFileService settingsProcessorFileService, ISettingsProcessorCommandService settingsProcessorCommandService)
    {
        var section = configuration.GetSection("Configurator");
        configuratorAppSettings = new ConfiguratorAppSettings();
        section.Bind(configuratorAppSettings);
        this.configuratorFileService = configuratorFileService;
        this.configFilesHandlers = configFilesHandlers.ToList();
        this.settingsProcessorService = settingsProcessorService;
        this.settingsProcessorFileService = settingsProcessorFileService;
        this.settingsProcessorCommandService = settingsProcessorCommandService;
        // Constructors cannot await, so the preparation is blocked on here. A failure reading the
        // embedded file or resolving the assembly folder is thrown from construction.
        this.settingsProcessorParameters = PrepareProcessorParametersDtoAsync().GetAwaiter().GetResult();

    }

    private async Task<SettingsProcessorParametersDto> PrepareProcessorParametersDtoAsync()
    {
        var commandXInstallationDirectory = GetAssemblyDirectory();
        var commandXRelativePaths = configuratorAppSettings.CommandXWebConfigFilesRelativePaths;
        var embeddedFilesNames = configuratorAppSettings.EmbeddedFileNames;
        // Stored in the field so later methods can reuse it; the same path also goes into the
        // parameters DTO.
        this.commandXSettingsFilePath = GetFileFullPath(commandXInstallationDirectory,
            commandXRelativePaths.CommandXSettingsFile);
        // Reads the embedded file named by ConfigurationJsVirgin, whose content is handed to the
        // settings processor through the DTO. The ! only silences the nullable warning.
        var configurationJsVirginContent = await configuratorFileService.ReadEmbeddedStringFileAsync(embeddedFilesNames.ConfigurationJsVirgin);
        var configurationJsFilePath = GetFileFullPath(commandXInstallationDirectory, commandXRelativePaths.ConfigurationJs);
        return new SettingsProcessorParametersDto(commandXSettingsFilePath, configurationJsVirginContent!, configurationJsFilePath, false);
    }

    private string GetFileFullPath(string commandXInstallationDirectory, string fileRelativePath)
    {
        return Path.Combine(commandXInstallationDirectory, fileRelativePath);
    }

    private string GetAssemblyDirectory()
    {
        // CodeBase is a URI string, so it is parsed and its path is unescaped, for example %20
        // back to a space. GetDirectoryName then strips the assembly file name, leaving the folder
        // that every relative path is joined to.
        string codeBase = Assembly.GetEntryAssembly()!.GetName().CodeBase;
        UriBuilder uri = new UriBuilder(codeBase);
        string path = Uri.UnescapeDataString(uri.Path);
        return Path.GetDirectoryName(path)!;
    }

    private async Task AddMissingKeysToSettingsFileAsync()
    {
        // Embedded defaults are the base, so any key the file lacks, or every key when the file is
        // missing, ends up with its default value in what is written.
        CommandXSettingsDto defaultCommandXSettings = await GetDefaultValues();
        // With no file on disk the defaults are written as they are. With a file present, selected
        // values are copied onto the defaults and the file is then replaced by the merged result.
        if (File.Exists(commandXSettingsFilePath))
        {
            await settingsProcessorFileService.ReadStringFileAsync(commandXSettingsFilePath);
            CommandXSettingsDto? commandXSettings = await settingsProcessorFileService.ReadJsonFileAsync<CommandXSettingsDto>(commandXSettingsFilePath);
            // Copied without a check, so the file's value, zero included, always wins;
            // DatabaseType below follows the same rule.
            defaultCommandXSettings.RabbitMQPrefetchCount = commandXSettings.RabbitMQPrefetchCount;

            // String fields follow one rule here: a null or empty value in the file keeps the
            // default. For example, FrontendUrl "" leaves the embedded FrontendUrl in place.
            if (!string.IsNullOrEmpty(commandXSettings.FrontendUrl))
                defaultCommandXSettings.FrontendUrl = commandXSettings.FrontendUrl;
            if (!string.IsNullOrEmpty(commandXSettings.BackendUrl))
                defaultCommandXSettings.BackendUrl = commandXSettings.BackendUrl;

            if (commandXSettings.ConnectionStrings != null)
            {
                if (!string.IsNullOrEmpty(commandXSettings.ConnectionStrings.CoreEntitiesContext))
                    defaultCommandXSettings.ConnectionStrings.CoreEntitiesContext = commandXSettings.ConnectionStrings.CoreEntitiesContext;
                if (!string.IsNullOrEmpty(commandXSettings.ConnectionStrings.DocumentArchiveContext))
                    defaultCommandXSettings.ConnectionStrings.DocumentArchiveContext = commandXSettings.ConnectionStrings.DocumentArchiveContext;
                if (!string.IsNullOrEmpty(commandXSettings.ConnectionStrings.LogEntitiesContext))
                    defaultCommandXSettings.ConnectionStrings.LogEntitiesContext = commandXSettings.ConnectionStrings.LogEntitiesContext;
            }


            // Whole-section copy: when the file has the section, each listed field comes from it,
            // nulls and empty strings included.
            if (commandXSettings.ExecutionModeSettings != null)
            {
                defaultCommandXSettings.ExecutionModeSettings.RunAsService = commandXSettings.ExecutionModeSettings.RunAsService;
                defaultCommandXSettings.ExecutionModeSettings.ServiceAccountName = commandXSettings.ExecutionModeSettings.ServiceAccountName;
                defaultCommandXSettings.ExecutionModeSettings.ServiceAccountPassword = commandXSettings.ExecutionModeSettings.ServiceAccountPassword;
            }

            if (commandXSettings.CertificateSettings != null)
            {
                defaultCommandXSettings.CertificateSettings.CertificateLocation = commandXSettings.CertificateSettings.CertificateLocation;
                defaultCommandXSettings.CertificateSettings.CertificatePassword = commandXSettings.CertificateSettings.CertificatePassword;
                defaultCommandXSettings.CertificateSettings.CertificatePasswordSalt = commandXSettings.CertificateSettings.CertificatePasswordSalt;
                defaultCommandXSettings.CertificateSettings.CertificatePath = commandXSettings.CertificateSettings.CertificatePath;
                defaultCommandXSettings.CertificateSettings.CertificateStore = commandXSettings.CertificateSettings.CertificateStore;
                defaultCommandXSettings.CertificateSettings.CertificateThumbnail = commandXSettings.CertificateSettings.CertificateThumbnail;
                defaultCommandXSettings.CertificateSettings.CertificateType = commandXSettings.CertificateSettings.CertificateType;
            }

            // The ?. covers a file with no NLog section; the value is written into the default's
            // NLog object.
            if (!string.IsNullOrEmpty(commandXSettings.NLog?.LogDirectory))
                defaultCommandXSettings.NLog.LogDirectory = commandXSettings.NLog.LogDirectory;

            // When the nullable flag is set in the file, DistributedSystemName is taken along with
            // it even if empty, so the two stay paired.
            if (commandXSettings.IsDistributedSystem != null)
            {
                defaultCommandXSettings.IsDistributedSystem = commandXSettings.IsDistributedSystem;
                defaultCommandXSettings.DistributedSystemName = commandXSettings.DistributedSystemName;
            }

            if (commandXSettings.UseActiveDirectoryAuthentication != null)
                defaultCommandXSettings.UseActiveDirectoryAuthentication = commandXSettings.UseActiveDirectoryAuthentication;
            if (commandXSettings.UseOAuthOnlyAuthentication != null)
                defaultCommandXSettings.UseOAuthOnlyAuthentication = commandXSettings.UseOAuthOnlyAuthentication;
            defaultCommandXSettings.DatabaseType = commandXSettings.DatabaseType;

            if (commandXSettings.OfflineMapsServer != null)
            {
                if (!string.IsNullOrEmpty(commandXSettings.OfflineMapsServer.BasePath))
                    defaultCommandXSettings.OfflineMapsServer.BasePath = commandXSettings.OfflineMapsServer.BasePath;
                if (!string.IsNullOrEmpty(commandXSettings.OfflineMapsServer.BaseTempPath))
                    defaultCommandXSettings.OfflineMapsServer.BaseTempPath = commandXSettings.OfflineMapsServer.BaseTempPath;
            }

            if (!string.IsNullOrEmpty(commandXSettings.PasswordForAdministratorUser))
                defaultCommandXSettings.PasswordForAdministratorUser = commandXSettings.PasswordForAdministratorUser;

            if (!string.IsNullOrEmpty(commandXSettings.ReportsTempPath))
                defaultCommandXSettings.ReportsTempPath = commandXSettings.ReportsTempPath;

            // The service address is taken whenever the section exists. The four proxy fields move
            // together only when ProxyAddress is non-empty; otherwise all four keep their
            // defaults.
            if (commandXSettings.Licensing != null)
            {
                defaultCommandXSettings.Licensing.LicenseManagementServiceAddress = commandXSettings.Licensing.LicenseManagementServiceAddress;
                if (!string.IsNullOrEmpty(commandXSettings.Licensing.ProxyAddress))
                {
                    defaultCommandXSettings.Licensing.ProxyAddress = commandXSettings.Licensing.ProxyAddress;
                    defaultCommandXSettings.Licensing.ProxyPort = commandXSettings.Licensing.ProxyPort;
                    defaultCommandXSettings.Licensing.ProxyUsername = commandXSettings.Licensing.ProxyUsername;
                    defaultCommandXSettings.Licensing.ProxyPassword = commandXSettings.Licensing.ProxyPassword;
                }
            }

            if (commandXSettings.SyncProxy != null)
            {
                defaultCommandXSettings.SyncProxy.ProxyAddress = commandXSettings.SyncProxy.ProxyAddress;
                defaultCommandXSettings.SyncProxy.ProxyPort = commandXSettings.SyncProxy.ProxyPort;
                defaultCommandXSettings.SyncProxy.AuthScheme = commandXSettings.SyncProxy.AuthScheme;
                defaultCommandXSettings.SyncProxy.UseRabbitMqCredentials = commandXSettings.SyncProxy.UseRabbitMqCredentials;
                defaultCommandXSettings.SyncProxy.ProxyUsername = commandXSettings.SyncProxy.ProxyUsername;
                defaultCommandXSettings.SyncProxy.ProxyPassword = commandXSettings.SyncProxy.ProxyPassword;
            }

            // Only job names already in the defaults are updated, each replaced as a whole entry.
            // Example: defaults {A, B} and file {A, C} give A from the file and B from the
            // defaults, and C is dropped.
            if (commandXSettings.Jobs != null && commandXSettings.Jobs.JobProcessors.Any())
            {
                var incomingJobProcessors = commandXSettings.Jobs.JobProcessors;
                foreach (var (jobName, incomingJob) in incomingJobProcessors)
                {
                    if (defaultCommandXSettings.Jobs.JobProcessors.ContainsKey(jobName))
                    {
                        defaultCommandXSettings.Jobs.JobProcessors[jobName] = incomingJob;
                    }
                }
            }

            if (!string.IsNullOrEmpty(commandXSettings.DefaultDateFormat))
                defaultCommandXSettings.DefaultDateFormat = commandXSettings.DefaultDateFormat;

            if (!string.IsNullOrEmpty(commandXSettings.AuthorizationHeader))
                defaultCommandXSettings.AuthorizationHeader = commandXSettings.AuthorizationHeader;

            // The pattern needs a non-null array with at least one element; an empty array keeps
            // the default origins.
            if (commandXSettings.CorsOrigins is { Length: > 0 })
                defaultCommandXSettings.CorsOrigins = commandXSettings.CorsOrigins;

            // Replaced as one object rather than field by field, so every field comes from the
            // file's section and none from the defaults.
            if (commandXSettings.BranemexMobile != null)
                defaultCommandXSettings.BranemexMobile = commandXSettings.BranemexMobile;
        }

        // Written in both branches. DoCommandXSettingsMaintenanceAsync reads this file straight
        // back once this returns.
        await WriteCommandXSettingsFileAsync(defaultCommandXSettings);
    }

    private async Task WriteCommandXSettingsFileAsync(CommandXSettingsDto settingsDto)
    {
        ArgumentNullException.ThrowIfNull(settingsDto);
        await configuratorFileService.WriteJsonFileAsync(commandXSettingsFilePath, settingsDto);
    }

    private async Task ApplyCommandXSettingsToInstalledCommandXWebAppAsync(CommandXSettingsDto settingsDto)
    {
        ArgumentNullException.ThrowIfNull(settingsDto);
        // The settings processor runs first with the parameters built at construction; if it
        // throws, no handler runs.
        await settingsProcessorService.ApplySettingsToConfigurationFiles(settingsProcessorParameters, settingsDto);
        // Handlers run one after another in list order, and an exception from one stops the rest.
        foreach (var configFileHandler in configFilesHandlers)
        {
            configFileHandler.ApplyCommandXSettingsToConfigurationFileAsync(settingsDto);
        }
    }

    public async Task<CommandXSettingsDto> GetCommandXSettingsAsync()
    {
        return await settingsProcessorFileService.ReadJsonFileAsync<CommandXSettingsDto>(commandXSettingsFilePath);
    }

    public async Task SaveCommandSettingsAsync(CommandXSettingsDto commandXSettings)
    {
        ArgumentNullException.ThrowIfNull(commandXSettings);
        // Applying comes before writing, so if applying throws, the settings file on disk is left
        // as it was.
        await ApplyCommandXSettingsToInstalledCommandXWebAppAsync(commandXSettings);
        await WriteCommandXSettingsFileAsync(commandXSettings);
    }

    public async Task DoCommandXSettingsMaintenanceAsync()
    {
        await AddMissingKeysToSettingsFileAsync();
        // Reading back means the apply step works on the object deserialized from the file just
        // written, not on the in-memory merge.
        CommandXSettingsDto commandXSettings = await settingsProcessorFileService.ReadJsonFileAsync<CommandXSettingsDto>(commandXSettingsFilePath);
        await ApplyCommandXSettingsToInstalledCommandXWebAppAsync(commandXSettings);
    }

    public bool IsItFirstRun()
    {
        // First run is judged only by whether the settings file exists; its content is not
        // checked.
        if (File.Exists(commandXSettingsFilePath))
        {
            return false;
        }
        return true;
    }

    public async Task RunServiceAsync()
    {
        await settingsProcessorService.RunService();
    }

    public async Task<CommandXSettingsDto> GetDefaultValues()
    {
        // Deserializes the embedded defaults on each call, and AddMissingKeysToSettingsFileAsync
        // edits the object this returns.
        return await configuratorFileService.ReadEmbeddedJsonFileAsync<CommandXSettingsDto>(configuratorAppSettings.EmbeddedFileNames.DefaultCommandXSettings);
    }

    public ConfiguratorAppSettings GetConfiguratorAppSettings()
    {
        // Returns the instance bound in the constructor, so a caller's changes to it affect later
        // calls such as GetDefaultValues.
        return this.configuratorAppSettings;
    }

    public async Task<bool> CheckServiceIsRunning()
    {
        return await settingsProcessorCommandService.CheckServiceIsRunning();
    }
}
