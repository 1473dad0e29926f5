/*
 * Groups the global application settings as properties of one class. Each property pairs a value
 * type with the DatabaseAppSetting subclass that stores it. Each property hands both types to the
 * shared SettingsContext through AddModifiableSetting and returns whatever that call gives back.
 */
using Common.Logging;
using DomainServices.Contracts.Administration.AppSettings;
using DomainServices.Settings.AppSettings.Types;
using DomainServices.Settings.Core;
using DomainServices.Settings.Core.Interfaces;


namespace DomainServices.Settings.AppSettings;

public class AppSettings
{
	/// <summary>
	/// Every property below goes through this one context.
	/// </summary>
	private readonly SettingsContext context;

	public AppSettings(SettingsContext context)
	{
		this.context = context;
	}

	/// <summary>
	/// These properties are expression-bodied, so AddModifiableSetting runs again on every read of
	/// a property rather than once at construction.
	/// </summary>
	public IModifiableSetting<LoggingSettings> LoggingSettings
		=> context.AddModifiableSetting<LoggingSettings, LoggingAppSettings>();

	public IModifiableSetting<string> BranemexLiveTubAnalysisUrlSettings
		=> context.AddModifiableSetting<string, BranemexLiveTubAnalysisUrlAppSettings>();

	/// <summary>
	/// This property's name matches its storage type, RabbitMqResetAppSettings, but the value it
	/// exposes is a plain string.
	/// </summary>
	public IModifiableSetting<string> RabbitMqResetAppSettings
		=> context.AddModifiableSetting<string, RabbitMqResetAppSettings>();

	public IModifiableSetting<string> BranemexLiveVideoProcessorUrlSettings
		=> context.AddModifiableSetting<string, BranemexLiveVideoProcessorUrlAppSettings>();

	public IModifiableSetting<ElsCleanerSettings> ElsCleanerSettings
		=> context.AddModifiableSetting<ElsCleanerSettings, ElsCleanerAppSettings>();

	public IModifiableSetting<MissionArchiveSettings> MissionArchiveSettings
		=> context.AddModifiableSetting<MissionArchiveSettings, MissionArchiveAppSettings>();

	public IModifiableSetting<MaxInvalidLoginAttemptsSettings> MaxInvalidLoginAttemptsSetting
		=> context.AddModifiableSetting<MaxInvalidLoginAttemptsSettings, MaxInvalidLoginAttemptsAppSettings>();

	public IModifiableSetting<DataLakeConfigurationSettings> DataLakeConfiguration
		=> context.AddModifiableSetting<DataLakeConfigurationSettings, DataLakeConfigurationAppSettings>();
}
