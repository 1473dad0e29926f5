/*
 * Stores one global setting as a JSON string in an AppSetting row keyed by name, with a
 * process-wide cache in front. A read checks the cache, then the repository, and falls back to
 * DefaultValue when the row or its value is null. A write serializes the value, updates or inserts
 * the row inside a transaction, commits, and then refreshes the cache. Subclasses fix T and may
 * override DefaultValue and the serialization hooks.
 */
using DomainModel;
using DomainModel.Entitites;

using DomainServices.Repositories;
using DomainServices.Settings.Core.Interfaces;

using Common.Logging;

using Framework.DataAccess.DataContext;
using Framework.DataAccess.DataContext.Repositories;

using Microsoft.EntityFrameworkCore;

using Newtonsoft.Json;

using System;
using System.Collections.Concurrent;
using System.Threading.Tasks;
using Common;

namespace DomainServices.Settings.AppSettings;

public class DatabaseAppSetting<T> : IModifiableSetting<T>
{
	private readonly ISecurityEntitiesRepository<AppSetting> appSettingsRepository;
	private readonly IDataContextProvider<DataEntitiesContext> dataContextProvider;
	private readonly ILogger logger;

	public DatabaseAppSetting(ISecurityEntitiesRepository<AppSetting> appSettingsRepository,
		IDataContextProvider<DataEntitiesContext> dataContextProvider, ILogger logger)
	{
		this.appSettingsRepository = appSettingsRepository;
		this.dataContextProvider = dataContextProvider;
		this.logger = logger;
	}

	/// <summary>
	/// This is a static field in a generic class, so one dictionary exists per closed type. Every
	/// DatabaseAppSetting&lt;string&gt; subclass therefore shares one cache, and setting names keep
	/// their entries apart. No code removes entries.
	/// </summary>
	private static readonly ConcurrentDictionary<string, T> CachedValues = new ConcurrentDictionary<string, T>();

	protected virtual T DefaultValue => default;

	public async Task<T> GetValueAsync(string settingName)
	{
		if (settingName == null)
		{
			throw new ArgumentNullException(nameof(settingName));
		}

		var cacheKey = GetCacheKey(settingName);

		if (!CachedValues.TryGetValue(cacheKey, out var settingValue))
		{
			var setting = await GetSetting(settingName);
			// A missing row is cached as the default too, so a row added outside SetValueAsync
			// stays invisible to this process.
			if (setting?.Value == null)
			{
				CachedValues[cacheKey] = DefaultValue;
				return DefaultValue;
			}

			settingValue = DeserializeValue(setting.Value);
			CachedValues[cacheKey] = settingValue;
		}

		// Callers receive the cached object itself, so for class types every later read returns
		// that same instance.
		return settingValue;
	}

	/// <summary>
	/// App settings are global, so the id is not used.
	/// </summary>
	public Task<T> GetValueAsync(Guid id, string settingName) => GetValueAsync(settingName);

	/// <summary>
	/// App settings are global, so the id is not used.
	/// </summary>
	public Task SetValueAsync(Guid id, string settingName, T value) => SetValueAsync(settingName, value);

	public async Task SetValueAsync(string settingName, T value)
	{
		if (settingName == null)
		{
			throw new ArgumentNullException(nameof(settingName));
		}

		// Serialization runs before the transaction opens, so a failing SerializeValue touches no
		// row.
		var serializedValue = SerializeValue(value);

		using var transactionScope = dataContextProvider.CreateTransactionScope();

		var setting = await GetSetting(settingName);

		if (setting != null)
		{
			setting.Value = serializedValue;
			await appSettingsRepository.UpdateAsync(setting);
		}
		else
		{
			setting = new AppSetting
			{
				Key = settingName,
				Value = serializedValue
			};
			await appSettingsRepository.AddAsync(setting);
		}

		await transactionScope.CommitAsync();

		var cacheKey = GetCacheKey(settingName);
		// The cache changes only after a successful commit, and it stores the caller's object
		// rather than a deserialized copy.
		CachedValues[cacheKey] = value;
	}

	private Task<AppSetting> GetSetting(string settingName)
	{
		// SingleOrDefaultAsync throws when several rows share the same key.
		return appSettingsRepository.GetAll().SingleOrDefaultAsync(s => s.Key == settingName);
	}

	private static string GetCacheKey(string settingKey)
	{
		return settingKey;
	}

	protected virtual string SerializeValue(T value)
	{
		return JsonConvert.SerializeObject(value);
	}

	protected virtual T DeserializeValue(string serializedValue)
	{
		return serializedValue.ToObjectOrDefault(withInvariantCultureSetting: false, defaultValue: DefaultValue, logger: logger);
	}
}
