using MiviZo.SettingsProcessor.Enums;

namespace MiviZo.SettingsProcessor.Dto;

/// <summary>
/// Deserialized application settings; defaults apply to any key the settings file leaves out.
/// </summary>
public class CommandXSettingsDto
{
    public bool? IsDistributedSystem { get; set; }
    public string BackendUrl { get; set; }
    public string FrontendUrl { get; set; }
    public string ConfigurationJsBackendUrlReplacementKey { get; set; }

    public string ConfigurationJsFrontendUrlReplacementKey { get; set; }

    /// <summary>
    /// Gets or sets the replacement key for date format in configuration.js file.
    /// </summary>
    public string ConfigurationJsDateFormatReplacementKey { get; set; }
    public string DefaultDateFormat { get; set; }

    /// <summary>
    /// Gets or sets the replacement key for authorization header in configuration.js file.
    /// This key will be replaced with the actual authorization header name from AuthorizationHeader property.
    /// Default value: [window_authorizationHeader_ReplacementKey]
    /// </summary>
    public string ConfigurationJsAuthorizationHeaderReplacementKey { get; set; } = "[window_authorizationHeader_ReplacementKey]";

    public SettingsEnvFileRowsDto EnvFileRows { get; set; }
    /// <summary>
    /// Get-only but pre-created, so Newtonsoft.Json fills the existing instance instead of
    /// replacing it.
    /// </summary>
    public ConnectionStringsDto ConnectionStrings { get; } = new ConnectionStringsDto();
    public CertificateSettingsDto CertificateSettings { get; } = new CertificateSettingsDto();
    public NLogDto NLog { get; } = new NLogDto();
    /// <summary>
    /// Defaults to a new object with RunAsService true, so omitting the section still installs the
    /// service.
    /// </summary>
    public ExecutionModeSettingsDto ExecutionModeSettings { get; set; } = new ExecutionModeSettingsDto();
    public bool? UseActiveDirectoryAuthentication { get; set; }
    public bool? UseOAuthOnlyAuthentication { get; set; }
    /// <summary>
    /// Header name used for sending JWT token from frontend to backend.
    /// Default value is "Authorization". Can be set to custom values like "X-API-Authorization".
    /// </summary>
    public string AuthorizationHeader { get; set; } = "Authorization";
    /// <summary>
    /// Numeric values 1 to 3 are mapped to provider names when JSON files are written.
    /// </summary>
    public DatabaseTypeEnum DatabaseType { get; set; } = DatabaseTypeEnum.SqlServer;
    public string PasswordForAdministratorUser { get; set; }
    public string ReportsTempPath { get; set; }
    public OfflineMapsServerDto OfflineMapsServer { get; } = new OfflineMapsServerDto();
    public string[] CorsOrigins { get; set; } = [];
    public string DistributedSystemName { get; set; }
    public LicensingDto Licensing { get; set; } = new LicensingDto();
    public SyncProxyDto SyncProxy { get; set; } = new SyncProxyDto();
    public int RabbitMQPrefetchCount { get; set; } = 1;
    public JobsDto Jobs { get; set; } = new JobsDto();
    public BranemexMobileDto BranemexMobile { get; set; } = new BranemexMobileDto();
}
