/*
 * Stores one typed value per site and setting name as serialized text in SiteSetting rows;
 * subclasses choose the type, the fallback, the serialization and whether saves are broadcast.
 * Reads take the site from the caller's identity or as an argument, look the row up by key while
 * impersonating that site, and deserialize its text or fall back to DefaultValue. Writes serialize
 * first, insert or update the row in a transaction, and commit. They then optionally emit a
 * synchronization event and finally refresh a static cache of the stored text keyed by site and
 * name.
 */
using Common;
using Common.Enums.EntityEnums;
using Common.Logging;
using Common.Security;
using DomainModel;
using DomainModel.Common.Entities.Abstractions;
using DomainModel.Entitites;
using DomainModel.Security;
using DomainServices.Contracts.Synchronization;
using DomainServices.Contracts.Synchronization.Common;
using DomainServices.Contracts.Synchronization.Events;
using DomainServices.Interfaces.Synchronization;
using DomainServices.Settings.Core.Interfaces;
using Framework.DataAccess.DataContext;
using Framework.DataAccess.DataContext.Repositories;
using Interfaces.CommonServices;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Storage;
using Newtonsoft.Json;
using System;
using System.Collections.Concurrent;
using System.Security.Claims;
using System.Threading.Tasks;

namespace DomainServices.Settings.Sites.Types
{
    public class DatabaseSiteSetting<T> : IModifiableSetting<T>
    {
        /// <summary>
        /// Static fields belong to each closed generic type, so all DatabaseSiteSetting&lt;bool&gt;
        /// subclasses share this dictionary and are kept apart only by the setting name in the key.
        /// Only this class writes it, on a read miss and after a save, and nothing here removes
        /// entries, so a row changed by other means keeps its cached text while the process runs.
        /// </summary>
        private static readonly ConcurrentDictionary<string, string> CachedValues = [];
        private readonly ISynchronizationEventEmitterService synchronizationEventEmitterService;
        private readonly IRepository<SiteSetting> siteSettingRepository;
        private readonly IDataContextProvider<DataEntitiesContext> dataContextProvider;
        private readonly ISecurityContextProvider securityContextProvider;
        private readonly IEntityPropertiesSetterService entityPropertiesSetterService;
        private readonly ILogger logger;

        /// <summary>
        /// When overridden to false, reads always query and saves leave the cache alone.
        /// </summary>
        protected virtual bool IsCachedValue => true;
        /// <summary>
        /// Null by default, which skips the synchronization event on save.
        /// </summary>
        public virtual SynchronizationEventCategory? EventCategory { get; }
        /// <summary>
        /// Returned when there is no row or its value is null; for bool this is false, for
        /// reference types null.
        /// </summary>
        protected virtual T DefaultValue => default;

        public DatabaseSiteSetting(
            IRepository<SiteSetting> siteSettingRepository,
            IDataContextProvider<DataEntitiesContext> dataContextProvider,
            ISecurityContextProvider securityContextProvider,
            IEntityPropertiesSetterService entityPropertiesSetterService,
            ISynchronizationEventEmitterService synchronizationEventEmitterService,
            ILogger logger)
        {
            this.siteSettingRepository = siteSettingRepository;
            this.dataContextProvider = dataContextProvider;
            this.securityContextProvider = securityContextProvider;
            this.entityPropertiesSetterService = entityPropertiesSetterService;
            this.synchronizationEventEmitterService = synchronizationEventEmitterService;
            this.logger = logger;
        }

        public Task<T> GetValueAsync(string settingName)
        {
            // The identity must implement ISiteContext to supply the site id.
            var identity = securityContextProvider.Get();
            ISiteContext claimContract = identity as ISiteContext;
            return GetValueAsync(claimContract.SiteId, settingName);
        }
        public async Task<T> GetValueAsync(Guid siteId, string settingName)
        {
            if (settingName == null) throw new ArgumentNullException(nameof(settingName));

            string settingValue = null;
            if (IsCachedValue)
            {
                string cacheKey = GetCacheKey(siteId, settingName);

                // A miss caches the row's Value even when it is null, so for a site without a row,
                // later reads return DefaultValue with no query. For example, site id S and name
                // Theme give the key "S:Theme".
                if (!CachedValues.TryGetValue(cacheKey, out settingValue))
                {
                    settingValue = (await GetSetting(siteId, settingName))?.Value;
                    CachedValues[cacheKey] = settingValue;
                }
            }
            else
            {
                settingValue = (await GetSetting(siteId, settingName))?.Value;
            }


            return settingValue != null ? DeserializeValue(settingValue) : DefaultValue;
        }
        public Task SetValueAsync(string settingName, T value)
        {
            return SetValueAsync(settingName, value, null);
        }
        public Task SetValueAsync(string settingName, T value, SynchronizedSettingParams syncedSettingParams = null)
        {
            var identity = securityContextProvider.Get();
            ISiteContext claimContract = identity as ISiteContext;
            return SetValueAsync(claimContract.SiteId, settingName, value, syncedSettingParams);
        }
        public async Task SetValueAsync(Guid siteId, string settingName, T value)
        {
            await SetValueAsync(siteId, settingName, value, null);
        }
        public async Task SetValueAsync(Guid siteId, string settingName, T value, SynchronizedSettingParams syncedSettingParams = null)
        {
            if (settingName == null) throw new ArgumentNullException(nameof(settingName));
            // Serializing before the transaction opens keeps a serialization failure away from the
            // database; the using declaration disposes the transaction at method end, and EF Core
            // rolls back one left uncommitted.
            string serializedValue = SerializeValue(value);
            using IDbContextTransaction transactionScope = dataContextProvider.CreateTransactionScope();
            SiteSetting setting = await GetSetting(siteId, settingName);
            DateTime dateForPublish;
            if (setting != null)
            {
                setting.Value = serializedValue;
                // The sync Date, or null without params, goes to the setter service; the resulting
                // DateModified is what the event publishes.
                setting = entityPropertiesSetterService.SetDateModified(setting, syncedSettingParams?.Date);
                dateForPublish = setting.DateModified;
                await siteSettingRepository.UpdateAsync(setting);
            }
            else
            {
                setting = new SiteSetting
                {
                    Key = settingName,
                    Value = serializedValue,
                    SiteId = siteId
                };
                setting = entityPropertiesSetterService.SetDateCreated(setting, syncedSettingParams?.Date);
                dateForPublish = setting.DateCreated;
                await siteSettingRepository.AddAsync(setting);
            }

            // The event and the cache update come after the commit, so a save that fails before it
            // changes neither.
            await transactionScope.CommitAsync();
            if (EventCategory != null)
            {
                await PublishSetValueEvent((SynchronizationEventCategory)EventCategory, value, settingName, dateForPublish, siteId);
            }
            if (IsCachedValue)
            {
                string cacheKey = GetCacheKey(siteId, settingName);
                CachedValues[cacheKey] = serializedValue;
            }
        }

        private async Task<SiteSetting> GetSetting(string settingName)
        {
            // Filters only on Key and throws if several rows match; the site enters only through
            // the impersonated context set by the overload below.
            return await siteSettingRepository.GetAll()
                .SingleOrDefaultAsync(s => s.Key == settingName);
        }

        private async Task<SiteSetting> GetSetting(Guid siteId, string settingName)
        {
            ClaimsWithSiteIdContract claimContract = new ClaimsWithSiteIdContract
            {
                SiteId = siteId
            };
            // The await stays inside the using so impersonation is active while the query runs;
            // returning the task directly would end the scope first.
            using (securityContextProvider.Impersonate(claimContract))
            {
                return await GetSetting(settingName);
            }
            
        }
        private static string GetCacheKey(Guid siteId, string settingKey)
        {
            return $"{siteId}:{settingKey}";
        }
        protected virtual string SerializeValue(T value)
        {
            return JsonConvert.SerializeObject(value);
        }
        protected virtual T DeserializeValue(string serializedValue)
        {
            return JsonHelper.ToObjectOrDefault<T>(serializedValue, false, DefaultValue, logger);
        }
        public async Task PublishSetValueEvent(SynchronizationEventCategory eventCategory, T contract, string settingName, DateTime date, Guid siteId)
        {
            // The contract carries the unserialized value of T, not the stored text, plus the name
            // and the row's date.
            BaseSynchronizationDatabaseSiteSettingsSetValueContract<T> synchronizationContract = new BaseSynchronizationDatabaseSiteSettingsSetValueContract<T>(contract, settingName, date);
            BaseSynchronizationEvent @event = new BaseSynchronizationEvent(
                global::Common.Enums.EntityEnums.SynchronizationEventType.DatabaseSiteSetting_SetValue,
                    eventCategory,
                    synchronizationContract,
                    key: Guid.Empty,
                    siteId: siteId);
            await synchronizationEventEmitterService.EmitEvent(@event, false);
        }
    }
}
