/*
 * Reads and writes the site's Active Directory configuration, which is stored as two separate
 * site-settings values: the directory settings (domain, user path filter, group and user paths)
 * and the agent setting (cache refresh options and execution state).
 * GetActiveDirectorySettingsAsync merges both values into one contract, and the export and
 * unique-value methods build their results from it. Each write reads the current stored value,
 * changes only the fields the contract carries and saves it back, so any other stored fields are
 * kept.
 */
using Common;
using Common.Enums;
using Common.Extensions;
using Common.Interfaces;
using DomainServices.Contracts.Administration.ActiveDirectorySettings;
using DomainServices.Contracts.Common;
using DomainServices.Interfaces.Administration.Common;
using DomainServices.Interfaces.Administration.Sites;
using DomainServices.Interfaces.Administration.SiteSettings;
using DomainServices.Interfaces.Security.ActiveDirectory;
using DomainServices.Settings.Core.Interfaces;
using DomainServices.Settings.Sites;
using DomainServices.Settings.Sites.Types;

namespace DomainServices.Services.Administration.SiteSettings;

public class ActiveDirectorySettingsService(
	ISiteSettingsProvider siteSettingsProvider,
	IDateTimeProvider dateTimeProvider,
	IActiveDirectoryMappingSubservice activeDirectoryMappingSubservice,
	IActiveDirectoryUserTypeMappingSubservice activeDirectoryUserTypeMappingSubservice)
	: IActiveDirectorySettingsService,
		IExportableEntityService<ActiveDirectorySettingsContract>,
		IUniqueEntityService
{
	/// <summary>
	/// Builds a new contract on every call, with a new random Id, so two reads of unchanged
	/// settings give different Ids. Stored values that were never set get defaults: null path lists
	/// become empty lists, and a null filter becomes ContainsGroup. LastExecutionStatus stays null
	/// until the agent has recorded a status.
	/// </summary>
	public async Task<ActiveDirectorySettingsContract> GetActiveDirectorySettingsAsync()
	{
		var activeDirectorySettings = await siteSettingsProvider.GetValueAsync(v => v.ActiveDirectorySettings);
		var agentSetting = await siteSettingsProvider.GetValueAsync(v => v.ActiveDirectoryAgentSetting);
		var lastExecutionStatus = agentSetting.LastExecutionStatus.HasValue
			? new EnumContract<ActiveDirectoryCacheRefreshStatus>(agentSetting.LastExecutionStatus.Value)
			: null;
		var groupPahts = activeDirectorySettings.GroupPaths?.Select(x => new ActiveDirectoryPathContract(x)).ToList();
		var userPaths = activeDirectorySettings.UserPaths?.Select(x => new ActiveDirectoryPathContract(x)).ToList();

		return new ActiveDirectorySettingsContract
		{
			Id = Guid.NewGuid(),
			ActiveDirectoryDomainName = activeDirectorySettings.DomainName,
			UserPathFilter = activeDirectorySettings.UserPathFilter ?? ActiveDirectoryUserPathFilterEnum.ContainsGroup,
			IsCacheRefreshEnabled = agentSetting.IsCacheRefreshEnabled,
			RefreshInterval = agentSetting.RefreshIntervalInHours,
			RefreshScheduleTime = agentSetting.RefreshScheduleTime,
			LastExecutionDate = agentSetting.LastExecutionDate,
			LastExecutionStatus = lastExecutionStatus,
			GroupPaths = groupPahts ?? [],
			UserPaths = userPaths ?? [],
		};
	}

	/// <summary>
	/// Blank paths are dropped before saving: three group paths where one has an empty Path are
	/// stored as two. The directory settings are saved before the agent setting is read, and the
	/// two values are saved by separate calls. The result always reports success, with a new Guid
	/// and an empty message.
	/// </summary>
	public async Task<AddOperationResultContract> ModifyActiveDirectorySettingsAsync(
		ActiveDirectorySettingsContract modifyContract)
	{
		var activeDirectorySetting = await siteSettingsProvider.GetValueAsync(x => x.ActiveDirectorySettings);
		activeDirectorySetting.DomainName = modifyContract.ActiveDirectoryDomainName;
		activeDirectorySetting.UserPathFilter = modifyContract.UserPathFilter;
		activeDirectorySetting.GroupPaths = modifyContract.GroupPaths
			.Where(x => !x.Path.IsNullOrEmpty())
			.Select(x => new ActiveDirectoryPathSetting(x))
			.ToList();
		activeDirectorySetting.UserPaths = modifyContract.UserPaths
			.Where(x => !x.Path.IsNullOrEmpty())
			.Select(x => new ActiveDirectoryPathSetting(x))
			.ToList();

		await siteSettingsProvider.SetValueAsync(s => s.ActiveDirectorySettings, activeDirectorySetting);

		var agentSetting = await siteSettingsProvider.GetValueAsync(x => x.ActiveDirectoryAgentSetting);
		agentSetting.IsCacheRefreshEnabled = modifyContract.IsCacheRefreshEnabled;
		agentSetting.RefreshIntervalInHours = modifyContract.RefreshInterval;
		agentSetting.RefreshScheduleTime = modifyContract.RefreshScheduleTime;

		await siteSettingsProvider.SetValueAsync(s => s.ActiveDirectoryAgentSetting, agentSetting);

		return new AddOperationResultContract(Guid.NewGuid(), true, "");
	}

	/// <summary>
	/// Checks run in order and stop at the first failure: an unsaved domain name returns
	/// IsDomainNameNotSaved, and an agent setting for which IsWorkingStatus returns true gives
	/// IsAgentJobAlreadyWorking. The method runs no synchronization itself. It only changes and
	/// saves the agent setting and reports true.
	/// </summary>
	public async Task<RunActiveDirectorySynchronizationContract> RunActiveDirectorySynchronization()
	{
		if ((await siteSettingsProvider.GetValueAsync(x => x.ActiveDirectorySettings)).DomainName.IsNullOrEmpty())
		{
			return new RunActiveDirectorySynchronizationContract(false) { IsDomainNameNotSaved = true };
		}

		var agentSetting = await siteSettingsProvider.GetValueAsync(x => x.ActiveDirectoryAgentSetting);
		if (agentSetting.IsWorkingStatus())
		{
			return new RunActiveDirectorySynchronizationContract(false) { IsAgentJobAlreadyWorking = true };
		}

		// The next execution date is set to the current UTC time and the status to Started. These
		// are the only agent fields this method changes.
		agentSetting.NextExecutionDate = dateTimeProvider.GetUtcNow();
		agentSetting.LastExecutionStatus = ActiveDirectoryCacheRefreshStatus.Started;

		await siteSettingsProvider.SetValueAsync(x => x.ActiveDirectoryAgentSetting, agentSetting);

		return new RunActiveDirectorySynchronizationContract(true);
	}

	// Export Service Methods

	public async Task<IList<ActiveDirectorySettingsContract>> GetEntitesToExport(List<Guid> entityIds = null)
		=> new List<ActiveDirectorySettingsContract>
		{
			await GetActiveDirectorySettingsAsync(),
		};

	// Unique Value Service Methods

	public async Task<IList<UniqueValueContract>> GetUniqueValues()
		=> new List<UniqueValueContract>
		{
			new(Guid.NewGuid(), new List<string>
			{
				(await GetActiveDirectorySettingsAsync()).ActiveDirectoryDomainName,
			}),
		};
}
